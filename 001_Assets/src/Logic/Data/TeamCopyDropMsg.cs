/// <summary>
/// Plain field holder: chapter id and name, a level id and an id array.
/// </summary>
public class TeamCopyDropMsg
{
    public int chapterId;
    public string chapterName;
    public int maxLevelId;
    public int[] goodIds;
}
