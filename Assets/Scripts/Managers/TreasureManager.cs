/*
 * Holds the player's treasure state for the session in one shared instance whose fields other code
 * sets and reads; the constants are notification names. Assigning meTreasureData rebuilds
 * AllMineHero, mapping each of the current player's guarding heroes to its mine. Clear returns
 * every field to empty or zero.
 */
using System.Collections.Generic;
using Basic.Managers;
using NetProtocol;

// The treasure (mine) play: the player's mines, the plunder under way, the invite choices of the panels.
public class TreasureManager
{
    public const string CONFIRM_SELECT = "CONFIRM_SELECT";
    public const string SELECT_OR_NOT = "SELECT_OR_NOT";
    public const string SELECT_MEMBER_OPERATE = "SELECT_MEMBER_OPERATE";
    public const string SHOWORHIDERESEARCHEFFECT = "SHOWORHIDERESEARCHEFFECT";
    public const string GET_MINE_REWARD = "GET_MINE_REWARD";

    private static TreasureManager _instance = new TreasureManager();
    public static TreasureManager Instance { get { return _instance; } }

    private MineTreasureData _meTreasureData;
    /// <summary>
    /// Only assignment triggers the rebuild; changing the held object in place leaves AllMineHero
    /// as it was.
    /// </summary>
    public MineTreasureData meTreasureData
    {
        get { return _meTreasureData; }
        set { _meTreasureData = value; _UpdateMineHeros(); }
    }
    public PlunderTreasureData nowPlunderTreasure;
    public EnemyHeroList[] nowPlunderHeroList;
    /// <summary>
    /// Starts as an empty array and Clear restores that, so it is not null unless other code
    /// assigns null.
    /// </summary>
    public Treasure_Fight_Result_Down[] treasureReward = new Treasure_Fight_Result_Down[0];
    public List<int> mineHerosList = new List<int>();
    public List<int> oldMineHeros = new List<int>();
    /// <summary>
    /// hero tpl id -&gt; mine id, filled only by _UpdateMineHeros.
    /// </summary>
    public Dictionary<int, int> AllMineHero = new Dictionary<int, int>();
    public List<long> inviteMemberList = new List<long>();
    public bool isMine;
    public int resetMineId;
    public int setMineId;
    public long plunderPlayerId;
    public short fightResult;

    public void Init() { }

    public void Clear()
    {
        // Writes the backing field directly, bypassing the setter, and clears the collections
        // itself below.
        _meTreasureData = null;
        nowPlunderTreasure = null;
        nowPlunderHeroList = null;
        treasureReward = new Treasure_Fight_Result_Down[0];
        mineHerosList.Clear();
        oldMineHeros.Clear();
        AllMineHero.Clear();
        inviteMemberList.Clear();
        isMine = false;
        resetMineId = setMineId = 0;
        plunderPlayerId = 0;
        fightResult = 0;
    }

    // the own heroes that guard a mine, hero id -> mine id
    private void _UpdateMineHeros()
    {
        // Both collections are emptied first, so null data leaves them empty; mineHerosList is not
        // refilled here.
        AllMineHero.Clear();
        mineHerosList.Clear();
        if (_meTreasureData == null || _meTreasureData.mineDatas == null) return;
        long me = PlayerManager.instance.playerId;
        foreach (var mine in _meTreasureData.mineDatas)
        {
            if (mine == null || mine.teamDatas == null) continue;
            foreach (var team in mine.teamDatas)
            {
                // Only teams whose playerId equals the current player count. If a hero appears
                // under two mines, the later mine in mineDatas wins.
                if (team == null || team.playerId != me || team.heroIds == null) continue;
                foreach (var h in team.heroIds)
                {
                    if (h == null) continue;
                    AllMineHero[h.heroTplId] = mine.id;
                }
            }
        }
    }
}
