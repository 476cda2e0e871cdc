/*
 * Plain data classes for the treasure messages. MineTreasureData nests MineData, and each MineData
 * nests MineTeamData teams. PlunderTreasureData reuses MineTeamData, DefRecordData lists
 * RecordItem entries, and two small classes pair a mine id with hero ids.
 */
namespace NetProtocol
{
    // treasure (mine) payloads; public fields in declaration order are the wire format
    public class MineTeamData
    {
        public long playerId;
        public string playerName;
        public short playerLevel;
        public int power;
        /// <summary>
        /// The team's heroes are EnemyHeroList entries. MineData and PlunderTreasureData both hold
        /// teams of this class.
        /// </summary>
        public EnemyHeroList[] heroIds;
    }

    public class MineData
    {
        public int id;
        public int cfgId;
        public int lastTime;
        public int mineSpeed;
        public int totalResource;
        public MineTeamData[] teamDatas;
    }

    public class MineTreasureData
    {
        public int energyBread;
        public int hasBuyTimes;
        public long startRecoverTime;
        public MineData[] mineDatas;
        public int researchCost;
    }

    public class PlunderTreasureData
    {
        public int cfgId;
        public int canPlunderNum;
        public MineTeamData[] teamDatas;
        public int lastTime;
    }

    public class RecordItem
    {
        public int id;
        public string playerName;
        public int mineCfgId;
        /// <summary>
        /// win and hasGet are bytes, not bools, so any code reading them must compare them as
        /// numbers.
        /// </summary>
        public byte win;
        public int mainResNum;
        public int subResNum;
        public byte hasGet;
        public long fightTime;
    }

    public class DefRecordData
    {
        public RecordItem[] recordDatalist;
    }

    public class TreasureMineTeamData
    {
        public int mineId;
        public int[] heroArray;
    }

    /// <summary>
    /// Has the same fields in the same order as TreasureMineTeamData, but it is a separate type, so
    /// one can't be passed where the other is expected.
    /// </summary>
    public class ResetTreasureMineTeamData
    {
        public int mineId;
        public int[] heroArray;
    }

    public class TreasureOppheroes
    {
        public long hero_player_id;
        public int hero_id;
        public int hero_grade;
        public int hero_star;
        /// <summary>
        /// hero_lv is a byte (0 to 255), while the other hero numbers are int and the owner id is
        /// long.
        /// </summary>
        public byte hero_lv;
        public int skinID;
        public int hero_hp;
        public int hero_max_hp;
        public int hero_mp;
    }
}
