/*
 * Records and replays a battle as a list of frame-stamped record items. In a live battle, the Push
 * methods append records stamped by _CalcActionFrame and queue confirmed targets and summoned
 * partners, and GetMatchData packs everything into a MatchData for upload. In replay, the
 * constructor loads a MatchData and sorts its records by frame. _OnUpdate then runs at most one
 * due record per update, dispatching by record type to hero actions, effects, or QTE camera and UI
 * notifications, and the Pop methods hand back queued targets in the order they were pushed.
 * _OnUpdate also periodically checks whether a side has no living heroes, which ends the order or
 * the game.
 */
using System.Collections.Generic;
using PureMVC.Patterns;
using PureMVC.Interfaces;
using Phantom;

/// <summary>
/// 比赛
/// </summary>
public class Match : MatchBehavior
{
    /// <summary>
    /// 玩家ID
    /// </summary>
    public const byte OWNER_ALL = 0;

    /// <summary>
    /// 攻方
    /// </summary>
    public const byte OWNER_ATKER = 1;

    /// <summary>
    /// 守方
    /// </summary>
    public const byte OWNER_DFSER = 2;

    /// <summary>
    /// Looked up from the Facade on every access rather than cached, so the constructor already
    /// needs DotaProxy to be registered.
    /// </summary>
    private DotaProxy proxy
    {
        get { return Facade.Instance.RetrieveProxy(DotaProxy.NAME) as DotaProxy; }
    }

    /// <summary>
    /// With the post-increment test in _OnUpdate, the first death check runs on the 26th update (0
    /// &gt; 24 fails through 24 &gt; 24), and again 26 updates after each reset.
    /// </summary>
    private int _checkInterval = 24;
    private int _checkFrame = 0;
    /// <summary>
    /// Replay cursor into _records; everything before it has already been executed.
    /// </summary>
    private int _index = 0;
    /// <summary>
    /// Kept in frame order: replay and PushItems sort it, and live pushes use _CalcActionFrame so
    /// frames do not go backwards.
    /// </summary>
    private List<DotaRecordItem> _records = new List<DotaRecordItem>();

    /// <summary>
    /// Per attacker id, a first-in-first-out queue of single confirmed target ids, where 0 stands
    /// for no target.
    /// </summary>
    private Dictionary<short, List<short>> _confirms = new Dictionary<short, List<short>>();
    /// <summary>
    /// Per attacker id, a first-in-first-out queue of target-id lists, one list per multi-target
    /// confirmation.
    /// </summary>
    private Dictionary<short, List<List<short>>> _targetsConfirms = new Dictionary<short, List<List<short>>>();

    private List<MatchAttachProperty> _properties = new List<MatchAttachProperty>();
    private List<MatchHeroOther> _others = new List<MatchHeroOther>();
    /// <summary>
    /// Summoned partners, handed out first-in-first-out by PopSummonedPartner.
    /// </summary>
    private List<MatchSummonPartner> _summonedPartners = new List<MatchSummonPartner>();

    /// <summary>
    /// Qte按键的时候  战斗棋子是否暂停.如果按键出来 true  结束后 false
    /// </summary>
    public bool isQtePause = false;

    /// <summary>
    /// Raised only when a MatchEffects record is executed, after its effect has been applied.
    /// </summary>
    public static event HeroAction.HeroActionDetailedEventHandler afterAnyAttack;

    /// <summary>
    /// Qte按键的时候  战斗棋子是否播放表演.如果按键出来 true  结束后 false
    /// </summary>
    public bool isOnQte = false;
    /// <summary>
    /// 战斗记录,英雄行动列表
    /// </summary>
    public List<DotaRecordItem> records
    {
        get { return _records; }
    }

    /// <summary>
    /// 战斗记录，属性增益列表
    /// </summary>
    public List<MatchAttachProperty> properties
    {
        get { return _properties; }
    }

    /// <summary>
    /// Construct
    /// </summary>
    public Match()
    {
        // Replay rebuilds every record and queue from stored data; a live match instead snapshots
        // hero state and adds mode bonuses.
        if (proxy.isReplay)
        {
            _PushMatchData(proxy.data.replayData);
        }
        else
        {
            // Covers both our heroes and the current opponent group; each hero is filtered by
            // _BuildMatchOther.
            proxy.myHeroes.ForEach(h => _BuildMatchOther(h));
            proxy.currentOppHeroes.ForEach(h => _BuildMatchOther(h));

            if (proxy.type == DotaType.PVP)
            {
                // Template values are cast to short, so a configured value outside short range is
                // truncated.
                _BuildProperty(OWNER_ALL, HeroProperty.PvpAddHp, (short)TPLManager.instance.GetIntParamsValue("match_pvp_hp_attachment"));
                _BuildProperty(OWNER_ALL, HeroProperty.PvpAddCure, (short)TPLManager.instance.GetIntParamsValue("match_pvp_cure_attachment"));
            }
            else if (proxy.type == DotaType.GuildDota)
            {
                // One guild buff value feeds all three bonuses, and they apply only to the
                // attacking side.
                _BuildProperty(OWNER_ATKER, HeroProperty.SpecailAddHp, (short)GuildManager.instance.oneselfData.buffAdd);
                _BuildProperty(OWNER_ATKER, HeroProperty.SpecailAddHurt, (short)GuildManager.instance.oneselfData.buffAdd);
                _BuildProperty(OWNER_ATKER, HeroProperty.SpecailAddCrit, (short)GuildManager.instance.oneselfData.buffAdd);
            }
        }
    }

    private void _BuildMatchOther(HeroData hero)
    {
        // Heroes whose hp, maxHp and mp are all zero or negative get no entry.
        if (hero.dynamicData.other.hp > 0 || hero.dynamicData.other.maxHp > 0 || hero.dynamicData.other.mp > 0)
        {
            _others.Add(new MatchHeroOther
            {
                id = hero.dynamicData.id,
                hp = hero.dynamicData.other.hp,
                maxHp = hero.dynamicData.other.maxHp,
                mp = hero.dynamicData.other.mp,
            });
        }
    }

    private void _BuildProperty(byte owner, HeroProperty type, short value)
    {
        _properties.Add(new MatchAttachProperty
        {
            owner = owner,
            type = (byte)type,
            value = value,
        });
    }

    /// <summary>
    /// A hero counts as alive if it is not Dead or is still funeraling; partners never count for
    /// either side. Returns early while an order is already over, a turn is switching, an action
    /// runs or a QTE pauses the battle.
    /// </summary>
    private void _CheckOrderOver()
    {
        // 内部做了延时处理，当检测到结束回合时不会重复
        if (proxy.isCurrentOrderOver) return;

        // 当前回合切换中也不做死亡判定
        if (proxy.isTurning) return;

        // 有动作正在执行的时候也不做死亡判定
        if (HeroAction.isAnyRunning) return;   

        // 有qte暂停战斗的时候也不做死亡判定
        if (MatchManager.instance.match.isQtePause) return;

        // Expedition tests the opponents first, so if both sides are wiped out the result is a
        // win.
        if (proxy.type == DotaType.Expedition)
        {
            var hasOther = Hero.allHeros.Exists(
                h => h.isRealMine == false && (h.state != HeroState.Dead || h.isFuneraling) && h.isPartner == false
            );
            if (!hasOther)
            {
                proxy.GameOver(true);
                return;
            }

            var hasMine = Hero.allHeros.Exists(
                h => h.isRealMine == true && (h.state != HeroState.Dead || h.isFuneraling) && h.isPartner == false
            );
            if (!hasMine)
            {
                proxy.GameOver(false);
                return;
            }
        }
        else {
            // Elsewhere our side is tested first, so a mutual wipe is a loss.
            var hasMine = Hero.allHeros.Exists(
                h => h.isRealMine == true && (h.state != HeroState.Dead || h.isFuneraling) && h.isPartner == false
            );
            if (!hasMine)
            {
                proxy.GameOver(false);
            }
            else
            {
                var hasOther = Hero.allHeros.Exists(
                    h => h.isRealMine == false && (h.state != HeroState.Dead || h.isFuneraling) && h.isPartner == false
                );
                if (!hasOther)
                {
                    // Clearing the opponents ends only the current order while more remain; e.g.
                    // with orderCount 3, orders 0 and 1 call CurrentOrderOver and order 2 ends the
                    // game as a win.
                    if (proxy.order < proxy.orderCount - 1)
                    {
                        proxy.CurrentOrderOver();
                    }
                    else
                    {
                        proxy.GameOver(true);
                    }
                }
            }
        }
    }

    protected override void _OnUpdate()
    {
        // Only one record runs per update. Records that share a frame or fell behind run on
        // consecutive updates, not all at once.
        if (_records.Count > _index && _records[_index].frame <= MatchManager.instance.frame)
        {
            _ExcuteMatchItem(_records[_index]);
            _index++;
        }

        // 检查是否有一般攻击新增
        // 当有技能演出的时候不判断死亡，播放动作中可能有正在归天的
        if (_checkFrame++ > _checkInterval && !HeroAction.isAnyPausing && !MatchManager.instance.match.isQtePause)
        {
            _checkFrame = 0;
            _CheckOrderOver();
        }
    }

    private void _ExcuteMatchItem(DotaRecordItem item)
    {
        if (item is MatchAction || item is MatchEffects)
        {
            // Heroes are matched by dynamic id; a target id with no matching hero becomes a null
            // entry in targets.
            var mHero = Hero.allHeros.Find(h => h.dynamicData.id == item.atkerID);
            var targets = new List<short>(item.targets).ConvertAll<Hero>(id => Hero.allHeros.Find(h => h.dynamicData.id == id));
            // actionIndex is the index PushAction and PushEffects stored via IndexOf into the same
            // hero's actions list.
            var action = mHero.actions[item.actionIndex];

            // The stored random index is restored before the action runs, so random rolls follow
            // the recorded battle.
            action.mHero.randomIndex = item.randomIndex;

            // Same targets are used either way: an action record starts the attack, while an
            // effect record applies damage with its stored magnify.
            if (item is MatchAction)
            {
                //replay 数据中的攻击范围优先
                action.mHero.replayActionRange = action.replayActionRange;
                action.Do(targets);
            }
            else if (item is MatchEffects)
            {
                action.ApplyEffect(targets, (item as MatchEffects).magnify);
                if (afterAnyAttack != null)
                {
                    afterAnyAttack(action.mHero, targets, action);
                }
            }
        }
        else if (item is QteRecordItem)
        {
            if (item is MatchQteAction)
            {
                var mHero = Hero.allHeros.Find(h => h.dynamicData.id == item.atkerID);
                var targets = new List<short>(item.targets).ConvertAll<Hero>(id => Hero.allHeros.Find(h => h.dynamicData.id == id));

                // All heroes are paused before the QTE camera sequence starts.
                Hero.PauseAllHero(true);

                //先设置一下qte战斗对象,这个方法中会去设置相机状态到攻击对象
                DotaQteCameraControl.instance.SetTarget(mHero, targets);

                //设置qte表演 battleQteFrm 10s的那个
                DotaQteCameraControl.instance.SetQte((item as MatchQteAction).qteId);

                //相机在中线旋转到skill的位置,当相机到位的时候 hero 和后续表演都会被触发
                DotaQteCameraControl.instance.UpdateState(CameraState.LookAtHero);
            }
            else if (item is MatchQteEffects)
            {
                var mHero = Hero.allHeros.Find(h => h.dynamicData.id == item.atkerID);
                var targets = new List<short>(item.targets).ConvertAll<Hero>(id => Hero.allHeros.Find(h => h.dynamicData.id == id));

                // Only the first QteEffect under the attacker is used; without one, a warning is
                // logged and the record is skipped.
                var qteEffects = mHero.GetComponentsInChildren<QteEffect>();
                var qteEffect = qteEffects.Length > 0 ? qteEffects[0] : null;
                if (qteEffect == null)
                {
                    Log.Warning(" Qte Effect no found !!! " + mHero.name);
                    return;
                }

                Log.Debug("-------------------------------------------QTE Hurt : " + (item as MatchQteEffects).deltaHurt);
                qteEffect.ApplyEffect(mHero, targets, (item as MatchQteEffects).deltaHurt, (item as MatchQteEffects).deltaSuperHurt, (item as MatchQteEffects).delayTime);

            }
            else if (item is MatchQteBtnAppear)
            {
                // Positions were stored as ints by PushQteMatchQteBtnAppearAction, so any
                // fractional part of the original position is gone.
                UnityEngine.Vector3 qteButtonPos = new UnityEngine.Vector3((item as MatchQteBtnAppear).qteButtonPosX, (item as MatchQteBtnAppear).qteButtonPosY, 0);
                Facade.Instance.SendNotification("SET_QTE_BUTTON_POSITION", qteButtonPos);
            }
            else if (item is MatchQteClickFinish)
            {
                // A finished click sends the click-finish notification; otherwise the camera
                // switches to its missed-QTE state.
                if ((item as MatchQteClickFinish).isQteActionFinish)
                {
                    Facade.Instance.SendNotification("QTE_BUTTION_CLICK_FINISH");
                }
                //没有QTE点击事件
                else
                {
                    DotaQteCameraControl.instance.UpdateState(CameraState.MissQte);
                }
            }
        }
    }

    public bool ExistUnExcuteAction
    {
        get
        {
            // True while the last record's frame is at or beyond the current frame, e.g. last
            // frame 120 and current frame 118.
            return _records.Count > 0 && _records[_records.Count - 1].frame >= MatchManager.instance.frame;
        }
    }

    /// <summary>
    /// 动作发生的帧
    /// </summary>
    private int _CalcActionFrame()
    {
        // Takes the next frame, but never goes earlier than the last record. With current frame 50
        // and last record 40 it gives 51; with last record 60 it gives 61. With last record 51 it
        // stays 51, equal to that record.
        int frame = MatchManager.instance.frame + 1;
        if (_records.Count > 0 && _records[_records.Count - 1].frame > frame)
            frame = _records[_records.Count - 1].frame + 1;
        return frame;
    }

    private void _PushMatchData(MatchData data)
    {
        // All record kinds are merged into one timeline before sorting. List.Sort is not stable,
        // so records sharing a frame may change relative order.
        _records = new List<DotaRecordItem>(data.actions);
        _records.AddRange(data.effects);

        _records.AddRange(data.qteActions);
        _records.AddRange(data.qteBtnAppear);
        _records.AddRange(data.qteBtnClickAction);
        _records.AddRange(data.qteClickFinish);
        _records.AddRange(data.qteEffects);

        _records.Sort((r1, r2) => r1.frame > r2.frame ? 1 : (r1.frame < r2.frame ? -1 : 0));
        _properties.AddRange(data.properties);
        for (int i = 0, imax = data.confirm.Length; i < imax; ++i)
        {
            // Dictionary.Add throws if the stored data has the same attacker twice.
            _confirms.Add(data.confirm[i].atker, new List<short>(data.confirm[i].targets));
        }

        for (int i = 0, imax = data.confirmTargets.Length; i < imax; ++i)
        {
            // Each stored target group becomes a new list, so popping later does not modify the
            // MatchData arrays.
            _targetsConfirms.Add(data.confirmTargets[i].atker, new List<List<short>>());
            for (int j = 0, jmax = data.confirmTargets[i].targets.Length; j < jmax; ++j)
            {
                _targetsConfirms[data.confirmTargets[i].atker].Add(new List<short>(data.confirmTargets[i].targets[j].targets));
            }
        }

        for (int i = 0; i < data.summonedPartners.Length; i++)
        {
            // Partners are copied field by field into new objects rather than keeping the stored
            // instances.
            _summonedPartners.Add(new MatchSummonPartner
            {
                id = data.summonedPartners[i].id,
                tplId = data.summonedPartners[i].tplId,
                positionX = data.summonedPartners[i].positionX,
                positionY = data.summonedPartners[i].positionY,
                positionZ = data.summonedPartners[i].positionZ
            });
        }
    }

    /// <summary>
    /// 提交战斗（中转站的时候）
    /// </summary>
    public void PushItems(List<DotaRecordItem> items)
    {
        // Keeps the caller's own list as _records and sorts it in place. The caller sees the new
        // order, and later pushes also land in that list.
        _records = items;
        _records.Sort((r1, r2) => r1.frame > r2.frame ? 1 : (r1.frame < r2.frame ? -1 : 0));
    }

    /// <summary>
    /// 提交Qte按键数据
    /// </summary>
    public void PushQteMatchQteBtnAppearAction(UnityEngine.Vector3 position)
    {
        // Button records carry an empty targets array rather than null, so their targets can be
        // read like any other record's.
        var record = new MatchQteBtnAppear
        {
            frame = _CalcActionFrame(),
            targets = new short[0],
            qteButtonPosX = (int)position.x,
            qteButtonPosY = (int)position.y,
        };

        _records.Add(record);
    }


    /// <summary>
    /// 提交Qte按键完成数据
    /// </summary>
    public void PushQteMatchQteClickFinish(bool isSuccess)
    {
        // isSuccess is stored as isQteActionFinish, which replay uses to choose between the finish
        // notification and the missed-QTE camera.
        var record = new MatchQteClickFinish
        {
            frame = _CalcActionFrame(),
            targets = new short[0], 
            isQteActionFinish = isSuccess
           
        };

        _records.Add(record);
    }


    /// <summary>
    /// 提交Qte数据
    /// </summary>
    public void PushQteAction(Hero mHero, List<Hero> targets, int randomIndex, int qteId)
    {
        // QTE action records keep no actionIndex; replay resolves the attacker and targets by id
        // and drives the camera with qteId.
        var record = new MatchQteAction
        {
            frame = _CalcActionFrame(),
            atkerID = mHero.dynamicData.id,
            targets = targets.ConvertAll<short>(h => h.dynamicData.id).ToArray(),
            randomIndex = (byte)randomIndex,
            qteId = qteId,
        };

        _records.Add(record);
    }


    /// <summary>
    /// 提交Qte效果数据
    /// </summary>
    public void PushQteEffects(Hero mHero, List<Hero> targets, int randomIndex, int delayTime, int deltaHurt, int deltaSuperHurt)
    {
        // actionIndex is the first action with skillPos -1. If none exists, FindIndex gives -1,
        // which the byte cast turns into 255.
        var record = new MatchQteEffects
        {
            frame = _CalcActionFrame(),
            atkerID = mHero.dynamicData.id,
            actionIndex = (byte)(mHero.actions.FindIndex(item => (int)item.skillPos == -1)),
            targets = targets.ConvertAll<short>(h => h.dynamicData.id).ToArray(),
            randomIndex = (byte)randomIndex,
            delayTime = delayTime,
            deltaHurt = deltaHurt,
            deltaSuperHurt = deltaSuperHurt
        };

        _records.Add(record);
    }

    /// <summary>
    /// 提交动作
    /// </summary>
    public void PushAction(HeroAction heroAction, List<Hero> targets, int randomIndex)
    {
        // IndexOf yields -1 for an action not in the hero's list, which becomes 255 after the byte
        // cast.
        var record = new MatchAction
        {
            frame = _CalcActionFrame(),
            atkerID = heroAction.mHero.dynamicData.id,
            actionIndex = (byte)heroAction.mHero.actions.IndexOf(heroAction),
            targets = targets.ConvertAll<short>(h => h.dynamicData.id).ToArray(),
            randomIndex = (byte)randomIndex,
        };
        _records.Add(record);

        // 如果这个动作是己方角色真正的超级技能，则需要记录动作时的血和蓝
        if (heroAction.IsRealSuperAcion() && heroAction.mHero.isRealMine)
        {
            // For our own real super skills, hp and mp are also logged under the record's frame in
            // the process entry with the same template id.
            heroAction.mHero.dotaProxy.process.mine.Find(it => it.tplID == heroAction.mHero.baseData.tplID)
                .frameData.Add(new FrameDataProcess() { frame = record.frame, hp = heroAction.mHero.health, mp = (short)heroAction.mHero.energy });
        }
    }

    /// <summary>
    /// 提交动作效果
    /// </summary>
    public void PushEffects(HeroAction heroAction, List<Hero> targets, int magnify, int randomIndex)
    {
        var record = new MatchEffects
        {
            frame = _CalcActionFrame(),
            atkerID = heroAction.mHero.dynamicData.id,
            actionIndex = (byte)heroAction.mHero.actions.IndexOf(heroAction),
            targets = targets.ConvertAll<short>(h => h.dynamicData.id).ToArray(),
            magnify = magnify,
            randomIndex = (byte)randomIndex,
        };
        _records.Add(record);
    }

    /// <summary>
    /// 确认命中单体目标
    /// </summary>
    public void PushConfirmTarget(Hero attacker, Hero target)
    {
        // The queue is created on the first confirmation for that attacker.
        if (!_confirms.ContainsKey(attacker.dynamicData.id))
        {
            _confirms.Add(attacker.dynamicData.id, new List<short>());
        }
        // A null target is stored as id 0, so push and pop counts stay paired.
        _confirms[attacker.dynamicData.id].Add(target != null ? target.dynamicData.id : (short)0);
    }

    /// <summary>
    /// 确认命中单体目标
    /// </summary>
    public Hero PopConfirmTarget(Hero attacker)
    {
        Hero ret = null;
        // Returns null when nothing is queued, and also when the stored id (such as 0) matches no
        // hero.
        if (_confirms.ContainsKey(attacker.dynamicData.id) && _confirms[attacker.dynamicData.id].Count > 0)
        {
            ret = Hero.allHeros.Find(h => h.dynamicData.id == _confirms[attacker.dynamicData.id][0]);
            _confirms[attacker.dynamicData.id].RemoveAt(0);
        }
        return ret;
    }

    /// <summary>
    /// 确认命中多个目标
    /// </summary>
    public void PushConfirmTargets(Hero attacker, List<Hero> targets)
    {
        // Created on the first multi-target confirmation for that attacker.
        if (!_targetsConfirms.ContainsKey(attacker.dynamicData.id))
        {
            _targetsConfirms.Add(attacker.dynamicData.id, new List<List<short>>());
        }
        List<short> _confirmTargets = new List<short>();
        for (int i = 0; i < targets.Count; i++)
        {
            _confirmTargets.Add(targets[i].dynamicData.id);
        }
        // Every call adds exactly one entry, an empty list when targets is empty, so each push has
        // a matching pop.
        _targetsConfirms[attacker.dynamicData.id].Add(_confirmTargets != null && _confirmTargets.Count > 0 ? _confirmTargets : new List<short>());
    }

    /// <summary>
    /// 确认命中多个目标
    /// </summary>
    public List<Hero> PopConfirmTargets(Hero attacker)
    {
        // Returns an empty list when nothing is queued; ids that match no hero come back as null
        // entries.
        List<Hero> ret = new List<Hero>();
        if (_targetsConfirms.ContainsKey(attacker.dynamicData.id) && _targetsConfirms[attacker.dynamicData.id].Count > 0)
        {
            List<short> _targets = _targetsConfirms[attacker.dynamicData.id][0];
            for (int i = 0; i < _targets.Count; i++)
            {
                ret.Add(Hero.allHeros.Find(h => h.dynamicData.id == _targets[i]));
            }
            _targetsConfirms[attacker.dynamicData.id].RemoveAt(0);
        }

        return ret;
    }

    public void PushSummonedPartner(MatchSummonPartner summonedPartner)
    {
        // A null partner is ignored rather than queued.
        if (summonedPartner != null)
        {
            _summonedPartners.Add(summonedPartner);
        }
    }

    public MatchSummonPartner PopSummonedPartner()
    {
        // Returns null once the queue is empty.
        if (_summonedPartners.Count > 0)
        {
            MatchSummonPartner _summonedPartner = _summonedPartners[0];
            _summonedPartners.RemoveAt(0);
            return _summonedPartner;
        }
        else
        {
            return null;
        }
    }

    private MatchAction[] _GetMatchActions()
    {
        // These helpers filter the single mixed timeline by runtime type, so each upload array
        // keeps frame order.
        return _records.FindAll(item => item is MatchAction).ConvertAll(item => item as MatchAction).ToArray();
    }
    private MatchEffects[] _GetMatchEffects()
    {
        return _records.FindAll(item => item is MatchEffects).ConvertAll(item => item as MatchEffects).ToArray();
    }

    //MatchQte部分
    private MatchQteAction[] _GetMatchQteAction()
    {
        return _records.FindAll(item => item is MatchQteAction).ConvertAll(item => item as MatchQteAction).ToArray();
    }
    private MatchQteBtnAppear[] _GetMatchQteBtnAppear()
    {
        return _records.FindAll(item => item is MatchQteBtnAppear).ConvertAll(item => item as MatchQteBtnAppear).ToArray();
    }
    private MatchQteBtnClickAction[] _GetMatchQteBtnClickAction()
    {
        return _records.FindAll(item => item is MatchQteBtnClickAction).ConvertAll(item => item as MatchQteBtnClickAction).ToArray();
    }
    private MatchQteClickFinish[] _GetMatchQteClickFinish()
    {
        return _records.FindAll(item => item is MatchQteClickFinish).ConvertAll(item => item as MatchQteClickFinish).ToArray();
    }
    private MatchQteEffects[] _GetMatchQteEffects()
    {
        return _records.FindAll(item => item is MatchQteEffects).ConvertAll(item => item as MatchQteEffects).ToArray();
    }
    private MatchConfirm[] _GetMatchConfirm()
    {
        List<MatchConfirm> ret = new List<MatchConfirm>();
        // Only entries not yet popped are exported, since PopConfirmTarget removes what it
        // returns.
        foreach (var pair in _confirms)
        {
            ret.Add(new MatchConfirm
            {
                atker = pair.Key,
                targets = pair.Value.ToArray(),
            });
        }
        return ret.ToArray();
    }

    /// <summary>
    /// Each attacker's remaining groups become one MatchConfirmTargets, one MatchConfirmSingle per
    /// group in queue order.
    /// </summary>
    private MatchConfirmTargets[] _GetMatchConfirmTargets()
    {
        List<MatchConfirmTargets> ret = new List<MatchConfirmTargets>();
        foreach (var pair in _targetsConfirms)
        {
            List<MatchConfirmSingle> _targets = new List<MatchConfirmSingle>();
            MatchConfirmTargets targets = new MatchConfirmTargets();
            targets.atker = pair.Key;
            for (int i = 0; i < pair.Value.Count; i++)
            {
                _targets.Add(new MatchConfirmSingle { targets = pair.Value[i].ToArray() });
            }
            targets.targets = _targets.ToArray();
            ret.Add(targets);
        }
        return ret.ToArray();
    }

    private MatchSummonPartner[] _GetMatchSummonPartners()
    {
        // Exports copies, so the uploaded data does not share objects with the live queue.
        List<MatchSummonPartner> _ret = new List<MatchSummonPartner>();
        for (int i = 0; i < _summonedPartners.Count; i++)
        {
            _ret.Add(new MatchSummonPartner
            {
                id = _summonedPartners[i].id,
                tplId = _summonedPartners[i].tplId,
                positionX = _summonedPartners[i].positionX,
                positionY = _summonedPartners[i].positionY,
                positionZ = _summonedPartners[i].positionZ
            });
        }
        return _ret.ToArray();
    }

    // 提交战斗标准数据格式
    public MatchData GetMatchData()
    {
        // Player names fall back to empty strings when missing; every record kind is regrouped
        // from the single timeline.
        return new MatchData
        {
            type = (byte)proxy.type,
            atkerID = PlayerManager.me.playerId,
            bgs = proxy.data.bgs,
            random = proxy.randoms,
            atkerName = proxy.data.playerName1 ?? string.Empty,
            dfserName = proxy.data.playerName2 ?? string.Empty,
            atkerIcon = proxy.data.playerIcon1,
            dfserIcon = proxy.data.playerIcon2,
            atkerFrame = proxy.data.playerFrame1,
            dfserFrame = proxy.data.playerFrame2,
            atkerLevel = proxy.data.playerlevel1,
            dfserLevel = proxy.data.playerlevel2,
            isAtkerWin = proxy.isWin,
            dotaAtkData = proxy.data.dotaMyData.ConvertAll<HeroDynamicData>(d => d.dynamicData).ToArray(),
            dotaDfsData = proxy.data.dotaOppData[0].ConvertAll<HeroDynamicData>(d => d.dynamicData).ToArray(),//主动客户端传给tcp只上传一组数据
            other = _others.ToArray(),
            properties = _properties.ToArray(),
            actions = _GetMatchActions(),
            effects = _GetMatchEffects(),
            confirm = _GetMatchConfirm(),
            confirmTargets = _GetMatchConfirmTargets(),

            //Qte数据上传到服务器
            qteActions = _GetMatchQteAction(),
            qteBtnAppear = _GetMatchQteBtnAppear(),
            qteBtnClickAction = _GetMatchQteBtnClickAction(),
            qteClickFinish = _GetMatchQteClickFinish(),
            qteEffects = _GetMatchQteEffects(),
            summonedPartners = _GetMatchSummonPartners(),
        };
    }
}

/// <summary>
/// 战斗记录
/// </summary>
public class DotaRecordItem
{
    /// <summary>
    /// 动作发生的帧
    /// </summary>
    public int frame;

    /// <summary>
    /// 进行行为的英雄ID
    /// </summary>
    public short atkerID;

    /// <summary>
    /// 行为动作下标
    /// </summary>
    public byte actionIndex;

    /// <summary>
    /// 目标ID集合
    /// </summary>
    public short[] targets;

    /// <summary>
    /// Filled from an int by the Push methods, so values above 255 wrap around in the byte cast.
    /// </summary>
    public byte randomIndex;
}

/// <summary>
/// Qte数据存储
/// </summary>
public class QteRecordItem : DotaRecordItem
{
}

/// <summary>
/// 动作
/// </summary>
public class MatchAction : DotaRecordItem
{
}

/// <summary>
/// 效果
/// </summary>
public class MatchEffects : DotaRecordItem
{
    /// <summary>
    /// 配表需求：动作效果中添加表格字段。
    /// 攻击力对技能造成效果的影响，例如 ：
    /// 		技能的攻击为 （200+英雄物攻+英雄魔攻 * 0.5）*3%
    /// 		其中的 200 ，0.5 ，0.03 为一种类型，定义为 技能攻击力系数；
    /// 魔法伤害，技能伤害 ，技能治疗，物理无视防御，魔法无视护盾，暴击伤害也应有同样的属性。
    /// </summary>
    public int magnify;
}

/// <summary>
/// Qte动作
/// </summary>
public class MatchQteAction : QteRecordItem
{
    /// <summary>
    /// Passed to DotaQteCameraControl.SetQte when this record is replayed.
    /// </summary>
    public int qteId;
}

/// <summary>
/// Qte按键出现
/// </summary>
public class MatchQteBtnAppear : QteRecordItem
{
    /// <summary>
    /// Whole-number screen position, sent with the SET_QTE_BUTTON_POSITION notification on replay.
    /// </summary>
    public int qteButtonPosX;
    public int qteButtonPosY;
}

/// <summary>
/// Qte按键点击
/// </summary>
public class MatchQteBtnClickAction : QteRecordItem
{
    /// <summary>
    /// Uploaded by GetMatchData through _GetMatchQteBtnClickAction.
    /// </summary>
    public bool isSuccess;
}
