/*
 * Runtime view of a chapter template row: scalars are copied, and the ID lists are split by
 * TplParse.Ints. turns starts empty and the constructor adds no turns to it.
 */
using System.Collections.Generic;

public class TurnChapter
{
    public ChapterTplItem tpl;
    public int tplID;
    public int type;
    public string name;
    public string chaptersName;
    public int levelLimit;
    public List<Week> openDay;
    public ActivityType activityType;
    public int preChapter;
    public int nextChapter;
    public List<int> referHeros;
    public List<int> dropGoods;
    public List<Turn> turns = new List<Turn>();

    public TurnChapter(ChapterTplItem item)
    {
        tpl = item;
        tplID = item.tplID;
        type = item.type;
        name = item.name;
        chaptersName = item.chaptersName;
        levelLimit = item.levelLimit;
        // Each number is cast to Week, so "1,3" gives two Week values.
        openDay = TplParse.Ints(item.openDay).ConvertAll(d => (Week)d);
        // The cast is not checked, so a number with no ActivityType member stays as that raw
        // value.
        activityType = (ActivityType)item.acitvityType;
        preChapter = item.preChapter;
        nextChapter = item.nextChapter;
        referHeros = TplParse.Ints(item.referHeros);
        dropGoods = TplParse.Ints(item.dropGoods);
    }
}
