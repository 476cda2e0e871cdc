/*
 * Holds the client's shared resource names as compile-time string constants, grouped loosely by
 * feature: UI panel names, audio clip names, effect names, sprite names, template table names and
 * resource category IDs. It also has three static string arrays, for resource folders,
 * language-table prefixes and name-frame sprites, and a small scene enum. Nothing here loads,
 * caches or changes anything; other code only reads these values. A const is inlined into each use
 * when that code is compiled, and its exact spelling and case are what the using code receives, so
 * editing a value changes which name every use gets.
 */
using UnityEngine;

/// <summary>
/// The class has only constants, static fields and a nested enum. It declares no constructor, so
/// the compiler supplies a public parameterless one, but every member is reached through the type
/// name without an instance.
/// </summary>
public class ResConfig {
    /// <summary>
    /// The path starts with the same text as the "TPL/" entry of RESDIR, but both are separate
    /// literals, so editing one does not change the other.
    /// </summary>
    public const string TPL_LANS_ROOT = "TPL/TPLOT/";//TPL的OT语言的根路径.
    /// <summary>
    /// These first template names use PascalCase words, some ending in "Tpl". The later template
    /// block mostly uses lower-case "data_" and "client_data_" names. Both styles sit side by side,
    /// so a new table name has to be copied exactly rather than inferred from either pattern.
    /// </summary>
    public const string TPL_PLAYERNAME_NAME = "PlayerNameTpl";
    public const string TPL_NOTICE = "AnnouncementTpl";
    public const string TPL_BOOK_CHAPTER = "BookChapterTpl";
    public const string TPL_ALL_HERO_DATA = "AllHeroData";
    public const string TPL_DOTA_BG = "DotaBackground";
    public const string TPL_ALL_TURN_CHAPTERS = "AllTurnChapters";
    public const string TPL_SUPER_SHOP = "SuperShopTpl";
    public const string TPL_FACEBOOK_CONFIG_TPL = "FaceBookConfigTpl";
    /// <summary>
    /// Nineteen folder-style entries, seventeen of them ending in a slash. "GUI/Book/" and
    /// "QTE/Transitions/" lie beneath other listed entries. The element at index 10 is the
    /// HERO_CARD constant, which can be named here although it is declared near the end of the
    /// class, because C# resolves constants regardless of declaration order. Editing HERO_CARD
    /// therefore also changes this array. The field is a static array, not a const, so every reader
    /// shares the same instance and any code can replace its elements at runtime.
    /// </summary>
    public static string[] RESDIR ={"AUDIO/","FX/","GUI/","DOTABG/","HERO/","TPL_NEW/","TPL/", "GUI/Book/", "ANIMATION/","OTHER/",HERO_CARD,"TEXTURE/","HEROFX/","HEROSFX/","HEROHALFPHOTO/","QTE/","QTE/Transitions/","LANGUAGE/","PICTURE"};//生成缓存文件用的
	/// <summary>
	/// Twenty-three language-table prefixes, each ending in an underscore so further text can
	/// follow it directly. The first has the same text as OT_PREFIX but is its own literal. All but
	/// the first and last end in "multi_language_". Because this is a mutable static array, element
	/// order and contents are shared by every reader.
	/// </summary>
	public static string[] TPL_LANS_PREFIX={"OT_","cfg_achievements_multi_language_","cfg_activity_multi_language_",
		"cfg_equips_multi_language_","cfg_flash_card_multi_language_","cfg_goods_multi_language_",
		"cfg_hero_multi_language_","cfg_lottery_multi_language_","cfg_notice_multi_language_",
		"cfg_qte_multi_language_","cfg_shop_multi_language_","client_cfg_activecopy_hint_multi_language_",
		"client_cfg_openlimit_multi_language_","client_cfg_shop_hint_multi_language_","client_cfg_skill_multi_language_",
		"client_cfg_vip_hint_multi_language_","cfg_supershop_multi_language_","cfg_chapter_multi_language_",
		"cfg_turn_multi_language_","cfg_lang_multi_language_","facebookconfig_multi_language_","cfg_hero_recommond_multi_language_",
        "cfg_promoting_heros_description_"
	};

    /// <summary>
    /// The members take the implicit values 0 and 1 in declaration order, so inserting a member
    /// before Game would renumber it for any code that stores or compares the integer.
    /// Game.ToString() yields "Game", which is a different string from SCENE_GAME.
    /// </summary>
    public enum SceneName
    {
        Login,
        Game
    }
    /// <summary>
    /// Audio constants hold bare clip names with no folder or extension. Folder text such as
    /// "AUDIO/" is not part of these values.
    /// </summary>
    public const string AUDIO_LOGIN_A = "login_a";
    public const string AUDIO_LOGIN_B = "login_b";
    public const string AUDIO_ADVANCE = "Advance";
    public const string AUDIO_LOGIN_BGM = "LoginBGM";
    public const string AUDIO_BGM = "BGM";
    public const string AUDIO_FIGHT_BGM = "FightBGM";
    public const string AUDIO_CANCLE = "Cancle";
    public const string AUDIO_CLICK_FIGHT = "ClickFight";
    public const string AUDIO_CLICK_TUTORIALS_NOTICE = "ClickTutorialsNotice";
    public const string AUDIO_CLOSE = "Close";
    /// <summary>
    /// The value shares no wording with the constant's name, so a search for this clip needs the
    /// value string.
    /// </summary>
    public const string AUDIO_HERO_LEVELUP = "puluoskill1";
    public const string AUDIO_EQUIP_ITEM = "EquipItem";
    public const string AUDIO_MAKE_EQUIP = "MakeEquit";
    public const string AUDIO_EVOLUTION_SUCCESS = "Evolution";
    public const string AUDIO_FIGHT_VICTOR = "FightVictory";
    public const string AUDIO_FINISH_TASK = "FinishTask";
    public const string AUDIO_FLIPBOOK = "FlipBook";
    public const string AUDIO_HINTNOTICE = "HintNotice";
    public const string AUDIO_OK = "Cancle";
    public const string AUDIO_GET_REWARD = "OpenReward";
    public const string AUDIO_RECOVER_PHY = "RecoverPhy";
    public const string AUDIO_RETURN = "Return";
    public const string AUDIO_SALEGOOD = "SaleGood";

    public const string AUDIO_CHEER = "Cheer";
    public const string AUDIO_FAILD = "Fail";
    public const string AUDIO_LOGO = "Logo";

    public const string AUDIO_QTE_BTN = "qte";
    public const string AUDIO_HIT_03 = "hit03";

    //scene
    public const string SCENE_GAME = "SCENE_Game";
    /// <summary>
    /// The two scene names differ only by the leading "GUI_", so they refer to distinct things
    /// despite sharing the "SCENE_Game" tail.
    /// </summary>
    public const string GUI_SCENE_GAME = "GUI_SCENE_Game";

    //splash
    public const string GUI_SPLASH_1 = "GUI_Splash_1";
    public const string GUI_SPLASH_2 = "GUI_Splash_2";
    public const string GUI_LOGO = "GUI_Logo";



    //gui
    public const string GUI_LOAD_PANEL = "GUI_Load";
    /// <summary>
    /// A load effect name placed beside the load panel. Unlike the panel names around it, it
    /// carries neither a "GUI_" nor an "FX_" prefix.
    /// </summary>
    public const string FX_LOAD = "barLoading_fx";

    public const string GUI_SERVER_SELECT_PANEL = "GUI_SelectServer";

    //fx
    public const string FX_ADVANCED = "FX_Advanced";
    public const string FX_LOTTERY = "FX_Lottery";
    public const string FX_LOTTERY_BRONZE = "FX_Lottery_bronze";
    public const string FX_LOTTERY_GOLD = "FX_Lottery_bronze";
    public const string EQUIP_FX = "EquipFX";


    public const string GUI_SHOW = "GUI_SHOW";
    //fx
    public const string GUI_LOTTERY_HERO_SHOW = "GUI_Lottery_Hero_Show";
    public const string GUI_LoginPrepareProgressPanel = "GUI_LoginPrepareProgressPanel";
    public const string GUI_MOVEICON = "GUI_MoveIcon";
    public const string GUI_FORMATION_PANEL = "GUI_FormationPanel";
    public const string GUI_TREASURE_FORMATION_PANEL = "GUI_TreasureFormationPanel";
    public const string GUI_GUILD_ATTACK_FORMATION_PANEL = "GUI_GuildAttackFormationPanel";//详见服务器，公会参战阵型移动战斗力面板
    public const string GUI_HERO_PANEL = "GUI_HeroPanel";
    public const string GUI_HERO_ALTAS_PANEL = "GUI_HeroAltas";
    public const string GUI_HERO_DETAIL_PANEL = "GUI_HeroDetailedInfoPanel";
    public const string GUI_RIGHT_LEFT_PANEL = "GUI_RightAndLeftPanel";
    public const string GUI_ONE_HERO_DETAIL_PANEL = "GUI_OneHeroDetailPanel";
    public const string GUI_SKILL_PANEL = "GUI_SkillPanel";
    public const string GUI_GETSOULSTONE = "GUI_GetSoulStone";
    public const string GUI_EXPRIENCEPANEL = "GUI_ExperiencePanel";
    public const string GUI_EXCHANGESKILLPANEL = "GUI_ExchangeSkillPanel";
    public const string GUI_EVOLUTIONSUCCESSPANEL = "GUI_EvolutionSuccessPanel";
    public const string GUI_ADVANCESUCCESSPANEL = "GUI_AdvanceSuccessPanel";
    public const string GUI_GET_NEW_HERO_PANEL = "GUI_GetNewHeroPanel";
    public const string GUI_NEW_HERO_ANIMATION_PANEL = "GUI_NewHeroAnimationPanel";
    public const string GUI_SKIN_CHANGE_PANEL= "GUI_SkinChangePanel";
    public const string GUI_SETUP = "GUI_SetupPanel";
    public const string GUI_BIND_MAIL = "GUI_BindMail";
    public const string GUI_MAIL_BINDED = "GUI_MailBindedPanel";
    public const string GUI_BIND_MAIL_SUCCESS = "GUI_BindMailSuccess";
    public const string GUI_PSD_SEND = "GUI_PsdSend";
    public const string GUI_ENTER = "GUI_Entry";
    public const string GUI_CHANGE_ACCOUNT = "GUI_ChangeAccount";
    public const string GUI_BACK_PSD_BY_MAIL = "GUI_BackPsdByMail";


    //alert,notify
    public const string GUI_ALERT = "GUI_Alert";
    public const string GUI_ALERT_NOBTN = "GUI_Alert_NoBtn";
    public const string GUI_ALERT_BTNOK = "GUI_Alert_BtnOK";
    public const string GUI_NOTIFY = "GUI_Notify";

    //mask
    public const string GUI_MASK = "GUI_Mask";
    public const string GUI_MASK_WITHOUTPANEL = "GUI_MaskWithOutPanel";

    public const string GUI_DISABLE_TOUCH = "GUI_DisableTouch";
    public const string GUI_SPE_DISABLE_TOUCH = "GUI_SpeDisableTouch";//显示时间更长的等待界面

    public const string GUI_HINT = "GUI_Hint";
    public const string GUI_SYSTEM_SETING_PANEL = "GUI_SystemSetingPanel";
    public const string GUI_EXCHANGE_CODE_PANEL = "GUI_ExchangeCodeInputPanel";
    public const string GUI_CONNECT_PANEL = "GUI_Connect";

    public const string GUI_SystemLanguageSetting = "GUI_SystemLanguageSetting";
    
    public const string GUI_COPY_REWARD = "GUI_CopyReward";
    public const string GUI_COPY_FAIL = "GUI_CopyFail";
    public const string GUI_COPY_WIPE_REWARD = "GUI_CopyWipeReward";
    public const string GUI_COPY_WIPE_ACITVE_REWARD = "GUI_CopyWipeReward";
    public const string GUI_WIPEREWARDINFO_PANEL = "GUI_WipeRewardItemInfoPanel";
    
    public const string GUI_ENEMYDETAILEDINFOPANEL = "GUI_EnemyDetailedInfoPanel";

    /// <summary>
    /// The guide has a GUI and a WEB_ variant whose values differ only in their leading word, and
    /// the battle guide is a third, separate name. All three keep "Toturial" as written in their
    /// values.
    /// </summary>
    public const string GUI_GUIDE = "GUI_Toturial";
    public const string WEB_GUI_GUIDE = "WEB_GUI_Toturial";
    public const string GUI_BATTLE_GUIDE = "GUI_BattleToturial";
    public const string GUI_FIGHT_RECORD_PANEL = "GUI_FightRecordPanel";
    public const string GUI_CHAT = "GUI_ChatPanel";
    public const string GUI_PRIVATE_CHAT_PLAYER_INFO_PANEL = "GUI_PrivateChatPlayerInfoPanel";
    public const string GUI_TASK_PANEL = "GUI_TaskPanel";
    public const string GUI_ALERT_PANEL_WITH_ITEMS = "GUI_AlertPanel";
    /// <summary>
    /// Although the constant starts with GUI_, its value starts with "WEB_". That pairs it with
    /// GUI_ALERT_PANEL_WITH_ITEMS, whose value is "GUI_AlertPanel".
    /// </summary>
    public const string GUI_WEB_ALERT_PANEL_WITH_ITEMS = "WEB_AlertPanel";
    public const string GUI_GAMESTART_PANEL = "GUI_GameStartPanel";

    public const string GUI_LOGIN_PANEL = "GUI_LoginPanel";
    /// <summary>
    /// WEB_LOGINPANEL further down holds this name with "WEB_" in place of "GUI_". It is a separate
    /// literal, not derived from this one.
    /// </summary>
    public const string GUI_LOGIN_FOREIGN_PANEL = "GUI_LoginPanelForeign";
    public const string GUI_SELF_LOGING = "GUI_SELF_LOGING";

	public const string GUI_LoginKongregatePanel = "GUI_LoginKongregatePanel";
    public const string GUI_NOTICE_PANEL = "GUI_NoticePanel";

    public const string GUI_MAIL = "GUI_MailBox";
    public const string GUI_MAIL_DETAILS = "GUI_MailDetails";

    public const string TOWN_UI = "GUI_TownUIBar";
    public const string GUI_COIN_EXCHANGE_PANEL = "GUI_ExchangeCoin";
    public const string GUI_PHY_STRENGTH_EXCHANGE_PANEL = "GUI_ExchangePhyStrength";
    public const string TOWN_RIGHT_TOP_BAR = "GUI_TopRightBar";
    public const string GUI_DOWNLOAD_GIFT_PANEL = "GUI_Moregift";
    //Dota UI
    public const string DOTA_UI = "GUI_DotaUI";
    public const string DOTA_PAUSE_UI = "GUI_DotaPause";
    public const string DOTA_DATA_UI = "GUI_DotaDataUI";
    public const string DOTA_GOODREWARD = "GUI_DotaGoodReward";
    public const string DOTA_COINREWARD = "GUI_DotaCoinReward";
    public const string DOTA_LIGHT_CIRCLE = "GUI_LightCircle";
    public const string HERO_UNIT_HUD = "GUI_HeroUnitHUD";

    public const string FLOATING_TEXT = "GUI_FloatingText";
    /// <summary>
    /// The integer variant differs from the plain floating-text name only by its "_Int" suffix, and
    /// the two are independent values.
    /// </summary>
    public const string FLOATING_TEXT_INT = "GUI_FloatingText_Int";

    public const string DOTA_QTE = "GUI_QtePanel";

    //book panel
    public const string GUI_BOOK_PANEL = "GUI_BookPanel";
    /// <summary>
    /// Book panel values are short codes. Use them exactly as they stand rather than expanding
    /// them.
    /// </summary>
    public const string GUI_BOOK_HOME = "GUI_BH";
    public const string GUI_BOOK_CHAPTER = "GUI_BC";
    public const string GUI_BOOK_ACTIVITY_CHAPTER = "GUI_BAC";
    public const string GUI_BOOK_TURN = "GUI_BT";
    public const string GUI_BOOK_ACTIVITY_TURN = "GUI_ABT";
    /// <summary>
    /// The left and right values begin with an underscore, so they fit as suffixes. Appended to
    /// GUI_BOOK_CHAPTER they would give "GUI_BC_A" and "GUI_BC_B".
    /// </summary>
    public const string GUI_BOOK_LEFT = "_A";
    public const string GUI_BOOK_RIGHT = "_B";

    //fx name
    public const string GUI_FX_upgradeFX = "upgradeFX";

    //back package
    public const string GUI_BACKPACK_PANEL = "GUI_BackPack";
    public const string SELL_GOODS = "GUI_SellGoodsPanel";
    public const string GOODS_TIPS = "GUI_GoodsDetailsPanel";
    public const string HERO_CHOSE_PANEL = "GUI_ChooseHeroPanel";
    public const string GOODS_FROM_PANEL = "GUI_AFromGoods";
    public const string GOODS_DETAILS_PANEL = "GUI_GoodsDetailDescription";
    //lottery
    public const string GUI_BOX_LOTTERY_PANEL = "GUI_BoxLotteryPanel";
    public const string USE_GOODS_PANEL = "GUI_UseGoodsPanel";
    //shop
    public const string SHOP_PANEL = "GUI_Shop";
    public const string SHOP_DIAMOND_PANEL = "GUI_BuyDiamondPanel";
    public const string SHOP_BUYCONFIRM_PANEL = "GUI_ShopBuyPanel";
    public const string SHOP_COMMODITY_TIP = "GUI_ShopCommodityTip";
    public const string SELL_RUBBISH_GOODS_PANEL = "GUI_SellRubbishGoods_Panel";

    public const string SUPER_SHOP_ENTRY_PANEL = "GUI_SuperShopEntry";

    //lottery
    public const string LOTTERY_PANEL = "GUI_LotteryNewPanel";
    public const string LOTTERY_PANEL_SOUL = "GUI_Lottery_Panel_Soul";
    public const string LOTTERY_GOODS_PANEL = "GUI_LotteryGoods_Panel";
    public const string LOTTERY_SOULBOX_PANEL = "GUI_SoulBox_Panel";
    public const string LOTTERY_HERO_PANEL = "GUI_LotteryHeroPanel";
    public const string Interstellar_Lottery_PANEL = "GUI_InterstellarShop";
    //notice
    public const string ANNOUNCEMENT_PANEL = "GUI_AnnouncementPanel";
    public const string ANNOUNCEMENT_DESC = "GUI_AnnouncementActionDesc";
    //equipment forging
    public const string EQUIPMENT_FORGING_PANEL = "GUI_Forging_2";
    public const string EQUIPMENT_FORGING_PANEL_CHILD = "GUI_Forging_1";
    //guild
    public const string GUILD_ENTER_PANEL = "GUI_GuildEnterPanel";
    public const string GUILD_CREAT_PANEL = "GUI_GuildCreatePanel";
    public const string GUILD_MAIN_VIEW = "GUI_GuildMainView";
    public const string GUILD_HALL_PANEL = "GUI_GuildHallPanel";
    public const string GUILD_MEMBER_PANEL = "GUI_GuildMemberListPanel";
    public const string GUILD_TRANSFER_OWNER = "GUI_TransferOwnerPanel";
    public const string GUILD_FIGHT_INFO_PANEL = "GUI_GuildFightPanel";
    public const string GUILD_FIGHT_REWARD = "GUI_GuildFightRewardPanel";
    //ranking
    public const string GUILD_RANK_PANEL = "GUI_GuildRankList";
    public const string GUILD_RANK_PLAYER_PANEL = "GUI_GuildPlayerRankPanel";
    //公会捐献排行----贡献值
    public const string GUILD_CONTRIBUTION_PANEL = "GUI_GuildDonateResPanel";
    public const string GUILD_FIGHT_STATISTICS_PANEL = "GUI_GuildFightStatisticPanel";

    //guild_member_info
    public const string GUI_GUILD_MEMBER_INFO = "GUI_GuildMemberInfo";
    //guild_enemy_member_info
    public const string GUI_GUILD_ENEMY_MEMBER_INFO = "GUI_GuildEnemyMemberInfo";
    public const string GUI_GUILD_ENEMY_GUILD_INFO = "GUI_EnemyGuildInfo";
    public const string GUI_GUILD_FIGHT_RULE = "GUI_GuildFightRule";
    public const string GUI_GUILD_TEAM_EDITOR_PANEL = "GUI_GuildTeamEditorPanel";

    public const string GUI_GuildPlayerInfoPanel = "GUI_GuildPlayerInfoPanel";

    //公会抢夺资源
    public const string GUI_GuildRobPlayerInfo = "GUI_GuildRobPlayerInfo";
    
    //公会领导设置界面
    public const string GUI_GuildManagerPanel = "GUI_GuildManagerPanel";
    public const string GUI_GuildSettingPanel = "GUI_GuildSettingPanel";
    public const string GUI_GuildMotifyIconPanel = "GUI_GuildMotifyIconPanel";
    public const string GUI_MemberManage = "GUI_MemberManage";
    //雇佣
    public const string GUI_GuildMercenaryPanel = "GUI_GuildMercenaryPanel";
    public const string GUI_MercenaryInfoPanel = "GUI_MercenaryInfoPanel";
    public const string GUI_MercenaryIncomePanel = "GUI_MercenaryIncomePanel";
    public const string GUI_DescPanel = "GUI_DescPanel";
    public const string GUI_SelectMercenaryPanel = "GUI_SelectMercenaryPanel";
    public const string GUI_GuildMotifyNamePanel = "GUI_GuildMotifyNamePanel";

    //资源分配记录面板
    public const string GUI_DistributionRecordPanel = "GUI_DistributionRecordPanel";
    public const string GUI_ManualAllocationPanel = "GUI_ManualAllocationPanel";
    public const string GUI_AllocationQueuePanel = "GUI_AllocationQueuePanel";//资源手动申请面板

    //pvp
    public const string PVP_PANEL = "GUI_PVPPanel";
    /// <summary>
    /// The value has no PVP wording, although the constant name does. PVP_MAX_RANK_PANEL below is a
    /// different name, "GUI_RankPanel".
    /// </summary>
    public const string PVP_RANK_PANEL = "GUI_AllRankPanel";
    public const string PVP_REWARD_PANEL = "GUI_PVPRewardPanel";
    public const string PVP_PLAYERINFO_PANEL = "GUI_PVPPlayerInfoPanel";
    public const string PVP_NOTICE_PANEL = "GUI_PVPNoticePanel";
    public const string PVP_BUY_NOTICE_PANEL = "GUI_PVPBuyNotice";
    public const string PVP_FIGHT_RECORD_PANEL = "GUI_PVPFightRecordPanel";
    public const string SELECT_WORLD_OR_GUILD = "GUI_SeletcWorldOrGuildPanel";
    //21号及前的总排行
    public const string PVP_MAX_RANK_PANEL = "GUI_RankPanel";

    //sign in
    public const string SIGNIN_PANEL = "GUI_SignInPanel";
    public const string SIGNIN_REWARD_PANEL = "GUI_SignInRewardPanel";
    public const string SIGNIN_REWARD_ITEM_INFO_PANEL = "GUI_SignInRewardItemInfoPanel";
    public const string GET_SIGNIN_REWARD_PANEL = "GUI_GetSignInRewardPanel";


    //player
    public const string PLAYER_PANEL = "GUI_PlayerPanel";
    public const string PLAYER_LEVELUP_PANEL = "GUI_PlayerLevelUp";
    /// <summary>
    /// The player icon and name panels parallel GUI_GuildMotifyIconPanel and
    /// GUI_GuildMotifyNamePanel. Each pair differs only in "Player" versus "Guild" inside the
    /// value.
    /// </summary>
    public const string PLAYER_MOTIFY_ICON_PANEL = "GUI_PlayerMotifyIconPanel";
    public const string PLAYER_MOTIFY_NAME_PANEL = "GUI_PlayerMotifyNamePanel";
    public const string PLAYER_MOTIFY_NAME_CHARGE_PANEL = "GUI_PlayerMotifyNameChargePanel";
    public const string PLAYER_MOTIFY_FRAME_PANEL = "GUI_PlayerMotifyFramePanel";

    //bind account
    public const string BIND_ACCOUNT_PANEL = "GUI_BindAccountPanel";

    //expedition
    public const string EXPEDITION_PANEL = "GUI_ExpeditionPanel";
    public const string EXPEDITION_REWARD_RULE_PANEL = "GUI_ExpeditionRewardRulePanel";
    public const string EXPEDITION_REWARD_PANEL = "GUI_ExpeditionRewardPanel";
    public const string EXPEDITION_OTHER_HERO_TEAM_PANEL = "GUI_ExpeditionOtherTeamPanel";
    public const string EXPEDITION_GET_REWARD_PANEL = "GUI_ExpeditionGetRewardPanel";
    public const string EXPEDITION_RESET_PANEL = "GUI_ExpeditionResetPanel";
    public const string EXPEDITION_WIPE_GET_REWARD_PANEL = "GUI_ExpeditionWipeRewardPanel";
    
    //newly added
    public const string ACTIVITY_BATTLE_PANEL = "GUI_ActivityBattlePanel";
    public const string ACTIVITY_NOTICE = "GUI_ActivityNoticePanel";
    public const string ACTIVITY_DETAILS_PANEL = "GUI_ActivityDetailsPanel";
    /// <summary>
    /// The value is the same as BATTLE_LEVEL_PANEL's, so both constants give one name. They are
    /// separate literals, and changing one leaves the other as it is.
    /// </summary>
    public const string ACTIVITY_LEVEL_PANEL = "GUI_BattleLevelPanel";

    /// <summary>
    /// The value differs by a single letter from GUI_RULE_PANEL ("GUI_RulePanel"), so the two
    /// constants name different panels.
    /// </summary>
    public const string GUI_RULES_PANEL = "GUI_RulesPanel";

    //input panel 
    public const string INPUT_PANEL = "GUI_InputPanel";


    //enchanting panel
    public const string ENCHANTING_PANEL = "GUI_EnchantingPanel";
    public const string ENCHANTING_RULE_PANEL = "GUI_EnchantingRulePanel";
    public const string ENCHANTING_SELECT_HERO_PANEL = "GUI_SelectHeroPanel";
    public const string ENCHANTING_SELECT_MATERIAL = "GUI_SelectMaterial";

    //treasure
    public const string TREASURE_PANEL = "GUI_TreasurePanel";
    public const string TREASURE_SELECT_PANEL = "GUI_TreasureSelectPanel";
    public const string TREASURE_TYPE_PANEL = "GUI_TreasureTypePanel";
    public const string TREASURE_RECORD_PANEL = "GUI_TreasureRecordPanel";
    public const string TREASURE_RULE_PANEL = "GUI_TreasureRulePanel";
    public const string TREASURE_DEFTEAM_PANEL = "GUI_TreasureDefTeamPanel";
    public const string TREASURE_MINETEAM_PANEL = "GUI_TreasureMineTeamPanel";
    public const string TREASURE_INVITEALERT = "GUI_TreasureInviteAlert";
    public const string TREASURE_INVITEPANEL = "GUI_TreasureInvitePanel";
    public const string TREASURE_DEFREWARDALERT = "GUI_TreasureDefRewardAlert";
    public const string TREASURE_EXCHANGEENERGYBREAD = "GUI_ExchangeEnergyBread";

    public const string TREASURE_JINBI_BG = "New_JL_jingbi";
    public const string TREASURE_JINYAN_BG = "New_JL_jingyan";

    /// <summary>
    /// These two values are the same as ICON_FIGHT_WIN and ICON_FIGHT_LOSE further down. Each
    /// constant is its own literal, so they only match while all four are kept in step.
    /// </summary>
    public const string TREASURE_DEF_WIN = "pt_shengli";
    public const string TREASURE_DEF_LOSE = "pt_shibai";
    
    //recommond hero
    public const string RECOMMOND_PANEL = "GUI_RecommondPanel";






    //新增新的七日活动界面
    public const string NEW_ACTIVITY_PANEL = "GUI_SpecialActivity";

    public const string NEW_ACTIVITY_REWARDS_INFO_PANEL = "GUI_NewActivityRewardsItemInfoPanel";

    //First Recharge Panel
    public const string First_Recharge_Panel = "GUI_FirstRecharge";

    //Notices
    public const string GUI_INNER_NOTICES = "GUI_Notices";

    //活动界面
    public const string SEVENDAY_ACTIVITY_PANEL = "GUI_SevenDayActivity";

    public const string GUI_LimitedTimeHeroPanel = "GUI_LimitedTimeHeroPanel";

    public const string GUI_LitegralRankingPanel = "GUI_LitegralRankingPanel";
    public const string GUI_LimitedTimeHelpPanel = "GUI_LimitedTimeHelpPanel";
    public const string GUI_LitegralRewardPanel = "GUI_LitegralRewardPanel";
    /// <summary>
    /// The plain and "New" reward panels are two distinct names that sit side by side. Neither is
    /// built from the other.
    /// </summary>
    public const string GUI_NewLitegralRewardPanel = "GUI_NewLitegralRewardPanel";


    //tpl
    public const string TPL_ETILE_BREAK = "data_elite_break";
    public const string TPL_ENCHANTING = "data_enchanting";
    /// <summary>
    /// For several tables the language prefix in TPL_LANS_PREFIX reuses the table's stem with
    /// "data" swapped for "cfg", e.g. "client_data_skill" here and
    /// "client_cfg_skill_multi_language_" there. Nothing in this class derives one from the other,
    /// so renaming a table also means editing its prefix separately.
    /// </summary>
    public const string TPL_HERO_SKILL = "client_data_skill";
    public const string TPL_HERO_EQUIP = "data_equips";
    public const string TPL_HEROTOSTONE = "data_hero_to_stone";
    public const string TPL_HORN_NAME = "data_notice";
    public const string TPL_GOODS_NAME = "data_goods";
    /*TPL_Equip*/
    public const string TPL_EQUIP_COLOR_TPL = "client_data_color";
    //gui tpl
    //player init
    public const string TPL_GUIDE_HERO_ID = "data_player_init";
    public const string TPL_LOTTERY_GOODS = "data_lottery";
    public const string TPL_VIP = "data_vip";
    public const string TPL_PLAYER_EXP = "data_player";
    public const string TPL_OPNE_LIMIT = "client_data_openlimit";
    public const string TPL_PVP_REWARD = "data_rank_pvp_reward";
    public const string TPL_SHOP_BOSS_SPEAK = "client_data_shop_hint";
    public const string TPL_COINEXCHANGE = "data_diamond_exchange_coin";
    public const string TPL_PHYSTRENGTHEXCHANGE = "data_diamond_exchange_ps";
    public const string TPL_SHOPCOMMODITY = "data_shop";
    public const string TPL_TASK_NAME = "data_achievements";
    //vip introduction
    public const string TPL_VIP_INTRODUCTION = "client_data_vip_hint";
    public const string TPL_ACTIVITY_TPL = "data_activity";
    //reward
    public const string TPL_ACTIVITY_REWARD = "client_data_activecopy_hint";
    public const string TPL_HERO_BG_TPL = "HeroBgTpl";
    public const string TPL_QTE_TPL = "data_qte";
    public const string TPL_BOX_LOTTERY_TPL = "data_box";
    public const string TPL_LOTTERYREWARD_POOL_TPL = "data_rewards_pool";
    
   
    public const string TPL_TIPS_TPL = "data_tips";
    /// <summary>
    /// A different table from TPL_PARAMS ("ParamsTpl") further down, despite the similar names.
    /// </summary>
    public const string TPL_PARAMSCONFIG_TPL = "data_params";

    public const string TPL_YELLOP_VIP_TPL = "data_yellow_vip";
    public const string TPL_YELLOP_VIP_UPGRADE_LV_GIFT_TPL = "data_level_up_rewards";
    public const string TPL_MINE_TPL = "data_mine";
    public const string TPL_MINE_COMMON_TPL = "data_mine_common";
    public const string TPL_RECOMMOND_HERO_TPL = "data_hero_recommond";
    public const string TPL_LIMITED_REWARD_TPL = "data_lottery_scores_rewards";
    public const string TPL_LIMITED_RANKING_TPL = "data_lottery_rank_rewards";
    public const string TPL_GROWTH_FUND_TPL = "data_growth_fund";
    public const string TPL_SKIN_TPL = "data_hero_skin";

    public const string TPL_UPGRADE_SKILL_TPL = "data_hero_skill_cost";

    /// <summary>
    /// The four hero tables and the chapter, turn and turn-enemy tables below use the same
    /// PascalCase "Tpl" naming as the group at the top of the class.
    /// </summary>
    public const string TPL_HERO = "HeroTpl";
    public const string TPL_HERO_STAR = "HeroStarTpl";
    public const string TPL_HERO_GRADE = "HeroGradeTpl";
    public const string TPL_HERO_LVUP = "HeroLvupTpl";
   
    

    //book tpl
    public const string TPL_CHAPTER = "ChapterTpl";
    public const string TPL_TURN = "TurnTpl";
    public const string TPL_TURN_ENEMY = "TurnEnemyTpl";

    /// <summary>
    /// Starts with a dot, so it reads as a file extension. Appended to TPL_HERO it would give
    /// "HeroTpl.dat".
    /// </summary>
    public const string TPL_DATA = ".dat";
	//language
	public const string TPL_LANGUAGE="LanguageTpl";
	//param tpl
	public const string TPL_PARAMS = "ParamsTpl";


    public const string BLANK_MASK = "GUI_BlankMask";
    public const string GUI_BINDFACEBOOK = "GUI_BindFacebook";
    public const string GUI_FACEBOOK_INVITE = "GUI_FacebookInvite";

    //appstore
    public const string GUI_SelfPayPanel = "GUI_SelfPayPanel";

    #region WEB

    /// <summary>
    /// #region only groups lines in the editor and has no effect on the compiled class. Several
    /// members inside this region, such as the template and ID constants, are not web-specific by
    /// value.
    /// </summary>
    public const string WEB_TOWN_UI = "WEB_TownUIBar";
    public const string WEB_BACKPACK_PANEL = "WEB_Backpack";
    public const string WEB_GOODS_TIPS = "WEB_GoodsDetailsPreviewPanel";



    //product id tpl
    public const string TPL_SHOP_PRODUCT_ID_TPL = "ProductIdTpl";
    public const string WEB_LOGINPANEL = "WEB_LoginPanelForeign";


    /// <summary>
    /// The same text as the first element of TPL_LANS_PREFIX, but written separately. Changing this
    /// constant does not change that array.
    /// </summary>
    public const string OT_PREFIX = "OT_";
    /// <summary>
    /// Several IDs here repeat a RESDIR folder name without its slash, e.g. AUDIO_ID "AUDIO"
    /// against "AUDIO/" and HERO_FX "HEROFX" against "HEROFX/". They are separate literals, so
    /// keeping each pair aligned is a manual step.
    /// </summary>
    public const string MAIN_ID = "MAIN";
    public const string GUI_ID = "GUI";
    public const string HERO_ID = "HERO";
    public const string DOTABG_ID = "DOTABG";
    public const string AUDIO_ID = "AUDIO";
    public const string TPL_ID = "TPL";
    /// <summary>
    /// RESDIR holds this constant at index 10. Since the value has no trailing slash, that array
    /// element is exactly "HEROCARD".
    /// </summary>
    public const string HERO_CARD = "HEROCARD";
    public const string POOL_ITEMS = "Items";
    public const string TEXTURE = "TEXTURE";
    public const string OTHER = "OTHER";
    public const string HEROHALFPHOTO = "HEROHALFPHOTO";
    public const string ANIMATION = "ANIMATION";
    public const string HERO_FX = "HEROFX";
    public const string HERO_SFX = "HEROSFX";
    public const string HERO_VOICE = "HEROVOICE";
    public const string PICTURE = "PICTURE";
    public const string LANGUAGE = "LANGUAGE";
    #endregion

    //super lottery
    public const string GUI_SUPERLOTTERYPANEL = "GUI_SuperLotteryPanel";
    /// <summary>
    /// Despite HELP in the constant's name, the value names a rule panel.
    /// </summary>
    public const string GUI_SUPERLOTTERY_HELP_PANEL = "GUI_SuperLotteryRulePanel";
    public const string GUI_SUPERLOTTERY_RESULT_PANEL = "GUI_SuperLotteryResultPanel";


    //QTE
    public const string QTE_XULI_DUWU = "QTE_duwu_xuli";
    public const string QTE_SCENE_DUWU_MINGZHONG = "QTE_mingzhong";
    public const string QTE_HIT_DUWU = "QTE_duwu_hit";

    //lei
    public const string QTE_XULI_LEIJI = "QTE_leidian_xuli";
    public const string QTE_SCENE_LEIJI_MINGZHONG = "QTE_leidian_mingzhong";
    public const string QTE_HIT_LEIJI = "QTE_leidian_hit";

    /// <summary>
    /// RESDIR has a "QTE/Transitions/" folder with similar wording, but nothing in this class joins
    /// that folder to this value.
    /// </summary>
    public const string QTE_TRANSITION = "QteFadeTransition";
    public const string QTE_BTN_FX = "QTE_Btn_fx";
    public const string QTE_BTN_ANIMATION = "QTE_btnAnimation";
    public const string QTE_BTN_PUSH = "QTE_btnPush";

    //holy panel
    public const string GUI_HOLLY_SKILL_PANEL = "GUI_Hollyskill";


    //rules panel

    public const string GUI_RULE_PANEL = "GUI_RulePanel";

    /// <summary>
    /// Panel and template names for the flash card feature. The prefix
    /// "cfg_flash_card_multi_language_" in TPL_LANS_PREFIX is a third, independent literal for it.
    /// </summary>
    public const string GUI_FLASH_CARD = "GUI_FlashCard";
    public const string TPL_FLASH_CARD = "data_flash_card";

    public const string TPL_SEVEN_DAYS = "data_seven_active";


    public const string GUI_QTE_RULE_PANEL = "GUI_QTERulePanel";

    //flash card fx
    public const string FX_AERTUIMISI = "FX_aErTuiMiSi";
    public const string FX_WAERJILI = "FX_WaErJiLi";
    public const string FX_TUIYA = "FX_TuiYa";
    public const string FX_PANDUOLA = "FX_PanDuoLa";
    public const string FX_SIJIADI = "FX_SiJiaDi";
    public const string GUI_FlashCardDetail = "GUI_FlashCardDetail";

    //pvp
    public const string PVP_DOTA_BG = "3005";

    public const string OPEN_LIMIT_FUNCTION_PANEL = "GUI_OpenLimitFunctionPanel";
    
    /// <summary>
    /// The "pt_" prefix is shared by currency, star, rank-arrow, fight-result and treasure-result
    /// sprites, so a search on that prefix spans several features.
    /// </summary>
    public const string GOLD_SPRITE_NAME = "pt_jinbi";
    public const string DIAMOND_SPRITE_NAME = "pt_zuanshi";
    public const string PVPPOINT_SPRITE_NAME = "pt_jingjibi";
    public const string EXPEDITION_SPRITE_NAME = "pt_yuanzhengbi";
    public const string GUILDPOINT_SPRITE_NAME = "pt_gonghuibi";

    public const string DISCOUNT = "discountA";
    public const string DISCOUNT_9 = "9discount";
    /// <summary>
    /// DEFAULT_FRAME, DEFAULT_EQUIP_FRAME and FRAME_EQUIPMENT all hold the same value as separate
    /// constants. Updating one leaves the others unchanged.
    /// </summary>
    public const string DEFAULT_FRAME = "bk_zhuangbei_01";
    public const string DEFAULT_EQUIP_FRAME = "bk_zhuangbei_01";
    /// <summary>
    /// Ends in a dot with no space, so a level of 12 appended to it would read "LV.12".
    /// </summary>
    public const string LEVEL_PREFIX = "LV.";
    public const string AGILITY_HERO_SPRITE = "Agility";
    public const string INTELLIGENCE_HERO_SPRITE = "Intelligence";
    public const string STRENGTH_HERO_SPRITE = "Strength";
    /// <summary>
    /// ICON_STAR further down holds the same value as STARFULL.
    /// </summary>
    public const string STARFULL = "pt_xing_1";
    public const string STAREMPTY = "pt_xing_2";

    public const string SPECIAL_BTN_SPRITE_HIGHTLIGHT = "BT04";

    //mail
    public const string MAIL_DEFAULT_ICON_UNREAD = "mailbox_maillist_letter_icon";
    public const string MAIL_DEFAULT_ICON_READED = "mailbox_maillist_letter_open_icon";
    public const string MAIL_DEFAULT_BORDER = "BG02";
    public const string NOT_SELECT_HERO = "BG19";
    public const string MAIL_DEFAULT_PART_ICON = "";

    public const string UIFX_LAYER = "UIFX";
    public const string NO_EQUIP = "gocha";
    #region yellow vip
    /// <summary>
    /// Has no separator at its end, so a level of 3 appended to it would read "HZ_lv3". The novice
    /// and daily icon pairs below differ only in their final 01 or 02.
    /// </summary>
    public const string YELLOW_VIP_LEVEL_ICON_PREFIX = "HZ_lv";
    public const string YELLOW_VIP_NOVICE_ICON = "HZ_xinshou01";
    public const string YELLOW_VIP_NOVICE_ICON_OPENED = "HZ_xinshou02";
    public const string YELLOW_VIP_DAILY_ICON = "HZ_libao01";
    public const string YELLOW_VIP_DAILY_ICON_OPENED = "HZ_libao02";
    public const string TO_BE_YELLOW_VIP = "HZ_anniu01";
    public const string TO_BE_YEAR_YELLOW_VIP = "HZ_anniu02";
    public const string REVEWL_YELLOW_VIP = "HZ_anniu03";
    public const string REVEWL_YEAR_YELLOW_VIP = "HZ_anniu04";
    public const string YELLOW_VIP_GET_GIFT = "HZ_anniu05";
    public const string YELLOW_VIP_I_SEE = "HZ_anniu07";
    #endregion yellow vip

    //team_bg
    public const string HERO_BG_RED = "BG_hero01";
    public const string HERO_BG_GREEN = "BG_hero02";

    /// <summary>
    /// The four team markers take consecutive values, so team n from 1 to 4 lines up with "gh" plus
    /// 15+n. For example, team 3 gives "gh18".
    /// </summary>
    public const string FIRST_TEAM = "gh16";
    public const string SECOND_TEAM = "gh17";
    public const string THIRD_TEAM = "gh18";
    public const string FORTH_TEAM = "gh19";
    //team_bg
    public const string TEAM_1_BG = "gh11";
    public const string TEAM_2_BG = "gh12";
    public const string TEAM_3_BG = "gh15";
    public const string TEAM_4_BG = "gh13";

    //team bg
    public const string TEAM_SELECT_STATE1 = "an_jiantou_02";
    public const string TEAM_SELECT_STATE2 = "an_jiantou_01";
    //rank
    public const string RANK_TOP_1_SPRITE_NAME = "pt_cheng_1";
    public const string RANK_TOP_2_SPRITE_NAME = "pt_cheng_2";
    public const string RANK_TOP_3_SPRITE_NAME = "pt_cheng_3";
    //battle
    public const string BATTLE_PANEL = "GUI_BattlePanel";
    /// <summary>
    /// The plain chapter prefix is also the start of the elite and team prefixes. A check for names
    /// starting with "GUI_Battle_" would therefore match all three kinds, and an exact or
    /// longest-prefix test is needed to tell them apart. Appending a chapter number such as 3 would
    /// give "GUI_Battle_3".
    /// </summary>
    public const string BATTLE_CHAPTER_PANEL = "GUI_Battle_";
    public const string BATTLE_CHAPTER_PANEL_ELITE = "GUI_Battle_Elite_";
    public const string BATTLE_CHAPTER_PANEL_TEAM = "GUI_Battle_Team_";
    public const string BATTLE_LEVEL_PANEL = "GUI_BattleLevelPanel";
    //team battle
    public const string GUI_TEAM_BATTLE_ENTRY_PANEL = "GUI_TeamBattleEntryPanel";
    public const string GUI_TEAM_BATTLE_ENTRY_ALERT = "GUI_TeamBattleEntryAlert";
    public const string GUI_TEAM_COPY_REWARD = "GUI_TeamCopyReward";
    public const string GUI_FIND_GUILD_ITEMS_PANEL = "GUI_FindGuildItemsPanel";
    public const string GUI_TEAM_BATTLE_DROP_LIST_PANEL = "GUI_TeamBattleDropListPanel";


    //分配
    public const string SPOILS_DISTRIBUTION_PANEL = "GUI_SpoilsDistribution";
    public const string SPOIL_APPLICATION_QUEUE_PANEL = "GUI_SpoilApplicationQueuePanel";

    //公会战
    public const string DAMAGE_RANKING_PANEL = "GUI_DamageRankingPanel";//个人伤害排行
    public const string HIGHEST_DAMAGE_RECORD_PANEL = "GUI_HighestDamageRecordPanel";//最高伤害记录

    //成长基金
    public const string GUI_GROWTH_FUND_PANEL = "GUI_GrowthFundPanel";
    #region 公会探险
    //公会探险主面板
    public const string GUI_GUILDEXPEDITION = "GUI_GuildExpedition";

    //领取奖励界面
    public const string GUI_GUILD_EXPEDITION_DETAIL_PANEL = "GUI_GuildExpeditionDetailsPanel";
    #endregion 公会探险

    #region 贡献值奖励提示界面
    public const string GUI_GUILD_CONTRIBUTE_RANK_TOP_3_TIPS_PANEL = "GUI_GuildContributeRankTop3TipsPanel";
    #endregion
    #region 贵族
    public const string GUI_NOBLE_DAILY_GIFT_PANEL = "GUI_NobleDailyGiftPanel";
    public const string GUI_NOBLE_NOVICE_GIFT_PANEL = "GUI_NobleNoviceGiftPanel";
    public const string GUI_NOBLE_RIGHTS_PANEL = "GUI_NobleRightsPanel";
    public const string GUI_NOBLE_UPGRADE_PANEL = "GUI_NobleUpgradePanel";
    #endregion
    #region 按钮背景图片路径
    /// <summary>
    /// These button sprites come in pairs whose values differ only in the final digit. For this
    /// group, the digit in the constant name equals the digit in the value.
    /// </summary>
    public const string BUTTON_XUAN_XIANG_2 = "an_xuanxiang_2";
    public const string BUTTON_XUAN_XIANG_1 = "an_xuanxiang_1";
    public const string BUTTON_ER_JI_1 = "an_erji_1";
    public const string BUTTON_ER_JI_2 = "an_erji_2";
    public const string BUTTON_ER_JI_LIGHT_1 = "an_erji_light_1";
    public const string BUTTON_ER_JI_LIGHT_2 = "an_erji_light_2";
    public const string BUTTON_YI_JI_1 = "an_yiji_1";
    public const string BUTTON_YI_JI_2 = "an_yiji_2";
    public const string BUTTON_ZONG_1 = "an_zong_1";
    public const string BUTTON_ZONG_2 = "an_zong_2";
    public const string BUTTON_XUAN_ZHONG_1 = "an_xuanzhong_1";
    public const string BUTTON_XUAN_ZHONG_2 = "an_xuanzhong_2";
    public const string BUTTON_GREEN_1 = "an_lv_1";
    public const string BUTTON_GREEN_2 = "an_lv_2";
    /// <summary>
    /// The digit in the constant name picks the a or b variant in the value, and NORMAL or PRESS
    /// picks the value's final _1 or _2. For example, NORMAL_2 gives "an_putong_b_1" and PRESS_1
    /// gives "an_putong_a_2". The elite and team rows follow the same scheme.
    /// </summary>
    public const string BUTTON_NORMAL_CHAPTER_NORMAL_1 = "an_putong_a_1";
    public const string BUTTON_NORMAL_CHAPTER_PRESS_1 = "an_putong_a_2";
    public const string BUTTON_NORMAL_CHAPTER_NORMAL_2 = "an_putong_b_1";
    public const string BUTTON_NORMAL_CHAPTER_PRESS_2 = "an_putong_b_2";
    public const string BUTTON_ELITE_CHAPTER_NORMAL_1 = "an_jingying_a_1";
    public const string BUTTON_ELITE_CHAPTER_PRESS_1 = "an_jingying_a_2";
    public const string BUTTON_ELITE_CHAPTER_NORMAL_2 = "an_jingying_b_1";
    public const string BUTTON_ELITE_CHAPTER_PRESS_2 = "an_jingying_b_2";
    /// <summary>
    /// Same mapping as the normal and elite chapter buttons, with "gh_tuandui" in place of the
    /// chapter word.
    /// </summary>
    public const string BUTTON_TEAM_CHAPTER_NORMAL_1 = "an_gh_tuandui_a_1";
    public const string BUTTON_TEAM_CHAPTER_PRESS_1 = "an_gh_tuandui_a_2";
    public const string BUTTON_TEAM_CHAPTER_NORMAL_2 = "an_gh_tuandui_b_1";
    public const string BUTTON_TEAM_CHAPTER_PRESS_2 = "an_gh_tuandui_b_2";

    /// <summary>
    /// Here the value's digit does not follow the constant's open and close order: open ends in _2
    /// and close ends in _1. The sound pair uses separate on and off words, each ending in _1.
    /// </summary>
    public const string BUTTON_BARRAGE_OPEN = "an_zidong_2";
    public const string BUTTON_BARRAGE_CLOSE = "an_zidong_1";
    public const string BUTTON_SOUND_ON = "an_yinyue_kai_1";
    public const string BUTTON_SOUND_OFF = "an_yinyue_guan_1";


    #endregion

    #region 图标背景图片路径
    #region 抽奖背景图片
    /// <summary>
    /// The three lottery backgrounds share one stem and differ only in the final word of each
    /// value.
    /// </summary>
    public const string LOTTERY_BG_COIN = "js_beijing_lv";
    public const string LOTTERY_BG_DIAMOND = "js_beijing_lan";
    public const string LOTTERY_BG_SOUL = "js_beijing_hong";
    #endregion 抽奖背景图片
    #region 边框
    public const string FRAME_NORMAL_WHITE = "bk_paihangbang_1";
    public const string FRAME_NORMAL_RED = "bk_zhutikuang_01";

    /// <summary>
    /// A prefix with a trailing underscore, so the frame index or name that follows it is joined
    /// directly.
    /// </summary>
    public const string FRAME_CARD_PREFIX = "bk_kapai_";

    /// <summary>
    /// Appending "01" would give "bk_yingxiong_01", which is also the first element of nameKuangs.
    /// </summary>
    public const string FRAME_PREFIX_HERO = "bk_yingxiong_";

    public const string FRAME_EQUIPMENT = "bk_zhuangbei_01";
    public const string FRAME_CHIP = "bk_suipian_01";
	/// <summary>
	/// The second chip frame differs from FRAME_CHIP only in its final digit.
	/// </summary>
	public const string FRAME_CHIP_2 = "bk_suipian_02";
    #endregion 边框
    #region 背景
    public const string BG_BK_CZ_DILAN = "bk_cz_diban";
    public const string BG_BK_DIBAN_2 = "bk_diban_2";
    #endregion 背景
    #region 内容（不是icon）

    /// <summary>
    /// These three are prefab names, not sprite names, although they share a region with icon
    /// sprites.
    /// </summary>
    public const string PREFAB_MYSTERY_SHOP = "PrefabMysteryShop";
    public const string PREFAB_BLACK_SHOP="PrefabBlackShop";
    public const string PREFAB_UFO_SHOP="PrefabUFOShop";
    public const string ICON_ADD_GRAY = "an_zhuangbei_jia_2";
    public const string ICON_ADD_GREEN = "an_zhuangbei_jia_1";
    public const string ICON_STAR = "pt_xing_1";
    public const string ICON_RANK_DOWN = "pt_jiantou_DOWN";
    public const string ICON_RANK_UP = "pt_jiantou_UP";
    public const string ICON_FIGHT_WIN = "pt_shengli";
    public const string ICON_FIGHT_LOSE = "pt_shibai";
    #endregion 内容
    #region 名称前的
    /// <summary>
    /// Twelve frame sprite names at indices 0 to 11. Each "bk_yingxiong_" entry sits at its number
    /// minus one, e.g. "bk_yingxiong_04" at index 3 and "bk_yingxiong_12" at index 11. The
    /// "bk_mingcheng_" entries fill the remaining slots, counting up from 01. Only the hero-frame
    /// entries could be rebuilt as FRAME_PREFIX_HERO plus the index plus one in two digits. As a
    /// mutable static array, it is shared by every reader.
    /// </summary>
    public static string[] nameKuangs ={"bk_yingxiong_01","bk_yingxiong_02","bk_mingcheng_01","bk_yingxiong_04","bk_mingcheng_02","bk_mingcheng_03",
                                        "bk_yingxiong_07","bk_mingcheng_04","bk_mingcheng_05","bk_mingcheng_06","bk_mingcheng_07","bk_yingxiong_12"};
    #endregion 名称前的
    #endregion 图标背景图片
}
