/*
 * Holds everything one fight needs as plain public fields with no logic of its own: type, id and
 * auto flag, both players' names, icons, frames and levels, hero lineups, rewards, map events and
 * replay lists. Only maxTimeEach (90) and useMyPerspective (true) get defaults; every list and
 * array starts null until the caller fills it.
 */
using UnityEngine;
public class MutualDotaData
{
    public int maxTimeEach = 90;
    public bool useMyPerspective = true;
    public bool isSimulation;
    public DotaType type;//副本类型
    public int id;
    public bool isAuto;//是否自动

    public string[] bgs;
    public string[] musics;

    public byte[] random;

    public string guildName1;
    public string guildName2;

    public string playerName1;
    public string playerName2;

    public int playerIcon1;
    public int playerIcon2;

    public int playerFrame1;
    public int playerFrame2;

    public byte playerlevel1;
    public byte playerlevel2;

    public bool isAttkerWin;

    public long dfserID;

    public System.Collections.Generic.List<HeroData> dotaMyData;
    public System.Collections.Generic.List<System.Collections.Generic.List<HeroData>> dotaOppData;
    public System.Collections.Generic.List<DotaReward> rewards;

    public System.Collections.Generic.List<System.Collections.Generic.List<int>> orderEnergy;

    public MatchData replayData;
    public int roundIndex;//回放用，当前第几关
    //回放用数据
    public System.Collections.Generic.List<System.Collections.Generic.List<HeroData>> myDatas;
    public System.Collections.Generic.List<System.Collections.Generic.List<HeroData>> oppDatas;
    public System.Collections.Generic.List<MatchData> replayDatas;

    //比赛过程的特殊地图信息
    public System.Collections.Generic.List<SpecialData> process;
    //combat
    public int points;
    public short factor;

    /// <summary>
    /// Plain reward record: a byte type code, an item id and a count, with no checks on any of
    /// them.
    /// </summary>
    public class DotaReward
    {
        public byte type;
        public int item_id;
        public int count;
    }
}
