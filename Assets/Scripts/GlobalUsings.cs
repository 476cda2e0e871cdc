// HeroData lives in NetProtocol (files qualify it) and is used unqualified by files without `using NetProtocol;`
global using HeroData = NetProtocol.HeroData;
// the book data lives in Config (files qualify it) and is used unqualified by files without `using Config;`
global using BookTurn = Config.BookTurn;
global using BookChapter = Config.BookChapter;
global using BookChapters = Config.BookChapters;
// PlayerLevelUpPanel names the open-limit row LimitFunctionTplItem
global using LimitFunctionTplItem = OpenLimitTplItem;
