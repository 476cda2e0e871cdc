/*
 * Runs one battle as a single shared instance. Init builds a tree of MatchObjects: a root carrying
 * the Match component, with one node per team below it. It places heroes from DotaProxy on the
 * scene's slot positions. It then either registers itself with Engine to be ticked every frame or,
 * in quick mode, calls Update in a loop until MatchOver sets the over flag. Each tick advances
 * match time and the frame counter, updates every MatchBehavior in the tree, prunes dead objects
 * and, in normal mode, publishes that frame's FDataItems as a FIGHT_FRAME_DATA notification.
 * NextRound swaps in the next opponent wave between rounds, and Clear tears everything down.
 */
using UnityEngine;
using System.Collections.Generic;
using PureMVC.Patterns;
using Basic.Interfaces;

/// <summary>
/// 战斗对象管理
/// </summary>
public class MatchManager : ITickObject
{
    public const string FIGHT_ORDER_PREFIX = "Order";
    public const string FIGHT_POS_PREFIX = "Pos";

    private float _deltaTime;
    private bool _isReplay;
    private int _frame;
    private float _frameTime;
    private float _time;
    /// <summary>
    /// Collects the items pushed via PushFrameData during one tick. In normal mode a fresh one is
    /// made every tick; in quick mode the one created in _Init is kept and filled for the whole
    /// match.
    /// </summary>
    private FData _currentFrameData;

    private MatchObject _matchMO;
    private Match _match;
    private MatchObject _myTeamMO;
    private MatchObject _oppTeamMO;
    private List<Hero> _myHeroes;
    private List<Hero> _oppHeroes;
    private Hero _boss;
    private bool _isQuickly;//是否极速模式
    /// <summary>
    /// Slot positions copied from DotaScene: row 0 holds the own side and row 1 the opponent side.
    /// Hero i of a side is placed at slot i of its row.
    /// </summary>
    private Vector3[][] _positions;

    private bool _isPaused;

    private static MatchManager _instance;
    public DotaProxy _proxy;

    //需要连续的ID
    private int _fxID = 1;
    /// <summary>
    /// Each read advances the counter before returning it, so after Init the first ID handed out is
    /// 2, then 3, and so on.
    /// </summary>
    public int fxID
    {
        get { return _fxID += 1; }
    }

    /// <summary>
    /// Scaled by Time.timeScale. For example, a scale of 2 makes each tick count 0.066666 s at 30
    /// frames per second.
    /// </summary>
    public float deltaTime
    {
        get { return _deltaTime * Time.timeScale; }
    }

    public int frame
    {
        get { return _frame; }
    }
    public float time
    {
        get { return _time; }
    }

    public Match match
    {
        get { return _match; }
    }
    public MatchObject myTeamMO
    {
        get { return _myTeamMO; }
    }
    public MatchObject oppTeamMO
    {
        get { return _oppTeamMO; }
    }
    /// <summary>
    /// 战斗已有的对象
    /// </summary>
    public List<Hero> myHeroes
    {
        get { return _myHeroes; }
    }
    /// <summary>
    /// 战斗已有的对象
    /// </summary>
    public List<Hero> OppHeroes
    {
        get { return _oppHeroes; }
    }
    public Hero boss
    {
        get { return _boss; }
    }

    public bool isPaused
    {
        get { return _isPaused; }
    }

    public static MatchManager instance
    {
        get { return _instance; }
    }

    /// <summary>
    /// Only Init creates instances. It replaces _instance without tearing down an earlier one, so
    /// Clear must run first.
    /// </summary>
    private MatchManager()
    {
        if (_instance != null) { Log.Debug("Please use MatchManager to get instance."); }
    }

    private object _lockObject = new object();
    /// <summary>
    /// 清理。
    /// </summary>
    public static void Clear()
    {
        // Requires a prior Init, since _instance is dereferenced directly.
        _instance._Clear();
        _instance = null;
    }

    public void _Clear()
    {
        if (!_isInited) { return; }
        // Only normal mode registered with Engine; quick mode ran its whole match inside _Init.
        if (!_isQuickly)
        {
            Engine.RemoveTickObject(this);
        }

        MatchBehavior.Destroy(_matchMO);
        // Recursively destroys every child node and removes all behaviors in the tree.
        _matchMO.Destroy();
        _matchMO = null;
        _myTeamMO = null;
        _oppTeamMO = null;
        _match = null;
        _fxID = 0;
        _frame = 0;
        _frameTime = 0;
        _time = 0;
        _currentFrameData = null;
        _proxy = null;
        _myHeroes = null;
        _oppHeroes = null;
        _positions = null;
        _isInited = false;
        _boss = null;
    }

    /// <summary>
    /// 初始化战斗。
    /// </summary>
    public static void Init(bool isQuickly)
    {
        _instance = new MatchManager();
        _instance._Init(isQuickly);
    }

    private bool _isInited;
    private void _Init(bool isQuickly)
    {
        _isInited = true;
        _isQuickly = isQuickly;
        _fxID = 1;
        _frame = 0;
        _frameTime = 0;
        _time = 0;
        // Created before heroes are built, so PushFrameData has a target from the start. In normal
        // mode its contents are sent once right after setup.
        _currentFrameData = new FData() { frame = _frame };
        _proxy = Facade.Instance.RetrieveProxy(DotaProxy.NAME) as DotaProxy;
        // Fixed step per tick in seconds. If FRAME_RATE is an integer, the division truncates to
        // whole microseconds: 30 gives 33333, so 0.033333 s.
        _deltaTime = 1000000 / GameConfig.FRAME_RATE * 0.000001f;
        _myHeroes = new List<Hero>();
        _oppHeroes = new List<Hero>();

        _InitMatch();
        _InitMyHeroes();
        _UpdateOppHeroes();

        if (_isQuickly)
        {
            // Runs the whole match synchronously; the loop ends only once MatchOver sets
            // _isMatchOver.
            while (!_isMatchOver)
            {
                Update();
            }
        }
        else
        {
            _SendCurrentFrameData();
            Engine.AddTickObject(this);
            Facade.Instance.SendNotification("DOTA_INIT");
        }
    }

    /// <summary>
    /// 初始化战斗对象。
    /// </summary>
    private void _InitMatch()
    {
        DotaScene dotaScene = Pool.GetComponent<DotaScene>(GameScene.instance.dotaScene);
        _positions = new Vector3[2][];
        _positions[0] = new Vector3[dotaScene.myPositions.Count];
        _positions[1] = new Vector3[dotaScene.oppPositions.Count];
        for (int i = 0; i < dotaScene.myPositions.Count; i++)
        {
            _positions[0][i] = dotaScene.myPositions[i].position;
        }
        for (int i = 0; i < dotaScene.oppPositions.Count; i++)
        {
            _positions[1][i] = dotaScene.oppPositions[i].position;
        }

        _matchMO = new MatchObject();
        _match = _matchMO.AddComponent<Match>();
        _myTeamMO = new MatchObject();
        _matchMO.AddChild(_myTeamMO);
        _oppTeamMO = new MatchObject();
        _matchMO.AddChild(_oppTeamMO);
    }

    /// <summary>
    /// 初始化己方英雄。
    /// </summary>
    private void _InitMyHeroes()
    {
        // Hero i goes to own slot i, so the proxy must not list more heroes than the scene has own
        // positions.
        for (int i = 0; i < _proxy.myHeroes.Count; i++)
        {
            Hero hero = _UpdateHero(_proxy.myHeroes[i], _positions[0][i], _myTeamMO, _proxy.myTeamID);
            _myHeroes.Add(hero);
        }
    }

    private Hero _UpdateHero(HeroData data, Vector3 position, MatchObject teamMO, int teamID)
    {
        // The prefab is looked up by the hero's template ID. The new node is attached to its team
        // before the Hero component is built on it.
        MatchObject mo = new MatchObject(Pool.GetPrefab("HERO", data.tplID.ToString()));
        teamMO.AddChild(mo);
        Hero hero = HeroUtil.BulidHero(mo, data, false);
        hero.isTurnStart = true;
        hero.isOnceOrders = true;
        mo.position = position;

        _AddPropertyEffects(hero);

        return hero;
    }

    /// <summary>
    /// 初始化/更新敌方英雄。
    /// </summary>
    private Hero _UpdateOppHeroes()
    {
        // Rebuilds the list from the proxy's current wave. _boss is not reset here, so NextRound
        // clears it first; with several boss heroes, the last one found wins.
        _oppHeroes.Clear();
        for (int i = 0; i < _proxy.currentOppHeroes.Count; i++)
        {
            Hero hero = _UpdateHero(_proxy.currentOppHeroes[i], _positions[1][i], _oppTeamMO, _proxy.oppTeamID);
            _oppHeroes.Add(hero);
            if (hero.baseData.dynamicData.isBoss) { _boss = hero; }
        }
        return _boss;
    }

    public void ExitOut()
    {
        Hero.allHeros.ForEach(h =>
        {
            h.GetComponent<HeroAI>().ExitOut();
        });
    }

    /// <summary>
    /// 下一轮战斗。
    /// </summary>
    public void NextRound()
    {
        // Destroys every opponent node of the finished round before the next wave is built.
        _oppTeamMO.RemoveAllChild();
        _boss = null;
        // More children than tracked heroes means extra nodes exist. Each child whose Hero is not
        // in _myHeroes is removed, walking backwards so removal keeps indexes valid.
        if (_myTeamMO.children.Count > _myHeroes.Count)//删除己方死亡的预览动画角色
        {
            for (int i = _myTeamMO.children.Count - 1; i >= 0; i--)
            {
                if (!_myHeroes.Contains(_myTeamMO.children[i].GetComponent<Hero>()))
                {
                    _myTeamMO.RemoveChild(_myTeamMO.children[i]);
                }
            }
        }
        _UpdateOppHeroes();
        for (int i = 0; i < _myHeroes.Count; i++)
        {
            if (_myHeroes[i].state == HeroState.DIE)
            {
                // Dead heroes stay in the list so that slot indexes stay fixed, and are parked far
                // off the field at (1000, 1000, 1000).
                _myHeroes[i].matchObject.position = Vector3.one * 1000;
            }
            else
            {
                _myHeroes[i].matchObject.position = _positions[0][i];
                _myHeroes[i].isTurnStart = true;
                _myHeroes[i].isOnceOrders = true;
            }
        }
        // TeamCopy keeps the clock running across rounds, so maxTime bounds the whole run; other
        // types start each round at zero.
        if (_proxy.type != DotaType.TeamCopy)
        {
            _time = 0;
        }

        RoundEffect.allEffects.ForEach(e =>
        {
            e.GoOn();
        });
    }
    /// <summary>
    /// 给每个hero添加buff系统的一些效果
    /// </summary>
    private void _AddPropertyEffects(Hero hero)
    {
        // Hero IDs above 0 count as the own side. A property applies when its owner matches that
        // side or is 0, which applies it to both sides. For example, a hero with ID 5 and a
        // property with owner 0 gets one HeroPropertyEffect carrying that property's type and
        // value.
        _match.properties.ForEach(property =>
        {
            //玩家id属性是正数，其他id属性是负数
            byte owner = (hero.baseData.dynamicData.id > 0) ? (byte)eDotaOwner.Mine : (byte)eDotaOwner.Enemy;
            if (owner == property.owner || property.owner == 0)
            {
                HeroPropertyEffect e = hero.matchObject.AddComponent<HeroPropertyEffect>();
                e.property = (HeroProperty)property.type;
                e.value = property.value;
            }
        });
    }

    /// <summary>
    /// 更新战斗。
    /// </summary>
    public void Update()
    {
        // No proxy, game over and pause are checked in that order, and each one skips the tick
        // entirely.
        if (_proxy == null) { return; }
        if (_proxy.isGameOver) { return; }

        if (_isPaused) { return; }

        // Match time advances only while an order is in progress and not during a QTE pause.
        // Exceeding maxTime calls TimeOut and skips the frame update.
        if (!_proxy.isCurrentOrderOver)
        {
            if (!MatchManager.instance.match.isQtePause)
            {
                _time += deltaTime;
            }
            if (_proxy.maxTime < _time) { _proxy.TimeOut(); return; }
        }
        _Update();
    }

    /// <summary>
    /// 驱动所有战斗组件。
    /// </summary>
    private void _Update()
    {
        _frameTime += deltaTime;
        // The frame is derived from accumulated time rather than counted. For example, at 30
        // frames per second, 0.1 s of frame time gives frame 3. Unlike _time, it keeps advancing
        // between orders and is not reset by NextRound.
        _frame = (int)(_frameTime * GameConfig.FRAME_RATE);
        if (!_isQuickly) { _currentFrameData = new FData() { frame = _frame }; }
        // Root behaviors, including Match, update first, then all descendants' behaviors. Both
        // lists are snapshots, so components added during this pass first update on the next tick.
        if (_matchMO != null) { _matchMO.GetComponents<MatchBehavior>().ForEach(b => { b.Update(); }); }
        if (_matchMO != null) { _matchMO.GetComponentsInChildren<MatchBehavior>().ForEach(b => { b.Update(); }); }
        // Dead behaviors and nodes are removed only after the whole update pass.
        if (_matchMO != null) { _matchMO.Clean(); }
        if (!_isQuickly) { _SendCurrentFrameData(); }
    }

    /// <summary>
    /// 发送当前帧数据。
    /// </summary>
    private void _SendCurrentFrameData()
    {
        // Empty frames are not sent.
        if (_currentFrameData != null && _currentFrameData.data.Count > 0)
        {
            Facade.Instance.SendNotification("FIGHT_FRAME_DATA", _currentFrameData);
        }
    }

    /// <summary>
    /// 添加战斗对象。
    /// </summary>
    public void AddMatchObject(MatchObject mo)
    {
        _matchMO.AddChild(mo);
    }

    /// <summary>
    /// 推送一条帧数据。
    /// </summary>
    public void PushFrameData(FDataItem frameData)
    {
        // Requires an initialized match; items go into the current tick's FData.
        _currentFrameData.data.Add(frameData);
    }

    public Vector3[] GetPostions(int order)
    {
        // Order -1 maps to the own row and 0 to the opponent row. With two rows, any order from 1
        // up returns null.
        if (_positions.Length > order + 1)
        {
            return _positions[order + 1];
        }
        return null;
    }

    public void Pause()
    {
        _isPaused = true;
        // Sets Unity's global time scale, which stops every time-scaled system. Resume always
        // restores 1, not any earlier scale.
        Time.timeScale = 0;
    }

    public void Resume()
    {
        _isPaused = false;
        Time.timeScale = 1;
    }

    private bool _isMatchOver = false;
    public void MatchOver()
    {
        // Living own heroes become WIN and living enemies LOSE, while dead heroes keep their
        // state; animation speed goes back to 1 for both.
        Hero.allHeros.ForEach(h =>
        {
            if (h.isRealMine && h.state != HeroState.DIE)
            {
                if (_proxy.type == DotaType.Expedition && !GameConfig.ISSIMULATOR)//远征的话，如果胜利了，则胜利方英雄总生命和总能量加5%
                {
                    ExpeditionProxy proxy = Facade.Instance.RetrieveProxy(ExpeditionProxy.NAME) as ExpeditionProxy;
                    // The bonus applies only in expedition mode outside the simulator, at
                    // difficulty 1 or below.
                    if(proxy.getExpeditionDataDown.difficulty <= 1){
                        h.GetComponent<HeroAI>().AddHealthAndEnergy();
                    }
                }
                h.state = HeroState.WIN;

                h.SetAnimationTimeScale(1);
            }
            else if (!h.isRealMine && h.state != HeroState.DIE)
            {
                h.state = HeroState.LOSE;
                h.SetAnimationTimeScale(1);
            }
        });

        // Ends the quick-mode loop in _Init.
        _isMatchOver = true;
    }
}
