/*
 * Holds the client-side state of the expedition mode and exchanges messages 26000 to 26008 with
 * the server through ProtocolManager. OnRegister subscribes one handler per reply id, and OnRemove
 * unsubscribes the same pairs. The public send methods issue requests whose replies arrive in
 * those handlers. On success a handler stores or patches the cached reply, sorts reward lists,
 * then sends an ExpeditionNote; ExpeditionMediator answers by opening or refreshing a panel, which
 * reads the cache back through the getters. A reply with a non-zero error code leaves the cache as
 * it was.
 */
using Basic.Data;
using Basic.Managers;
using Basic.Net.Protocol;
using PureMVC.Patterns;
using System.Collections.Generic;
using UnityEngine;
using NetProtocol;

public class ExpeditionProxy : Proxy
{
    public const int CURRENCY_TYPE = 5;

    public new static string NAME = "ExpeditionProxy";

    public ExpeditionProxy() : base(NAME) { }

    /// <summary>
    /// Filled by the 26000 reply and patched in place by 26001; null until the first 26000 reply
    /// succeeds.
    /// </summary>
    private GetExpeditionDateDown _getExpeditionDataDown;
    public GetExpeditionDateDown getExpeditionDataDown
    {
        get { return _getExpeditionDataDown; }
    }

    private CheckExpeditionHeroDateDown _checkExpeditionHeroDateDown;
    public CheckExpeditionHeroDateDown checkExpeditionHeroDateDown
    {
        get { return _checkExpeditionHeroDateDown; }
    }

    // 下发数据缓存
    private GetExpeditionRewardDown[] _getExpeditionRewardDown;
    /// <summary>
    /// Sorted in place when it arrives, so readers see the rewards ordered by descending type.
    /// </summary>
    public GetExpeditionRewardDown[] getExpeditionRewardDown
    {
        get { return _getExpeditionRewardDown; }
    }

    // 缓存扫荡的下发数据
    private WipeExpeditionFightResultDown[] _getWipeExpeditionRewarDown;
    /// <summary>
    /// Each element's items array is sorted with the reward-list rule before the wipe panel is
    /// shown.
    /// </summary>
    public WipeExpeditionFightResultDown[] getWipeExpeditionRewardDown
    {
        get { return _getWipeExpeditionRewarDown; }
    }

    public const byte DIFFICULTY_NORMAL = 1;
    public const byte DIFFICULTY_HARD = 2;

    // 当前通关最大层数
    public const int MAX_LEVEL = 15;

    //扫荡当前挑战的关卡
    public int currentSelectReward = 0;

    // 扫荡挑战当前挑战关卡
    public int currentSelectLevel = 0;

    // 缓存当前ExpeditionPanel的位置
    public Vector3 expeditionPanelPos;

    /// <summary>
    /// Handles the reply to SendResetExpedition. The position is cleared before the note is sent,
    /// so a panel that reads expeditionPanelPos during its reset sees zero.
    /// </summary>
    private void _OnResetExpeditionDown(int errCode)
    {
        if(errCode == 0)
        {
            expeditionPanelPos = Vector3.zero;
            SendNotification(ExpeditionNote.RESET_EXPEDITIONPANEL_POS);
        }
    }

    // ============================================================

    public override void OnRegister()
    {

        expeditionPanelPos = Vector3.zero;

        // OnRemove lists the same id, generic type and method for each of these six subscriptions.
        ProtocolManager.AddListener<PtAction<GetExpeditionDateDown>>(26000, _OnExpeditionDataDown);
        ProtocolManager.AddListener<PtAction<UpdateExpeditionDateDown>>(26001, _OnExpeditionHeroDataDown);
        ProtocolManager.AddListener<PtAction<CheckExpeditionHeroDateDown>>(26003, _OnCheckExpeditionDataDown);
        ProtocolManager.AddListener<PtAction<GetExpeditionRewardDown[]>>(26006, _OnExpeditionRewardDown);
        ProtocolManager.AddListener<PtAction<WipeExpeditionFightResultDown[]>>(26008, _OnWipeExpeditionDataDown);
        ProtocolManager.AddListener<PtAction>(26002, _OnResetExpeditionDown);

        currentSelectReward = 0;
        currentSelectLevel = 0;
    }

    // ============================================================

    public override void OnRemove()
    {
        ProtocolManager.RemoveListener<PtAction<GetExpeditionDateDown>>(26000, _OnExpeditionDataDown);
        ProtocolManager.RemoveListener<PtAction<UpdateExpeditionDateDown>>(26001, _OnExpeditionHeroDataDown);
        ProtocolManager.RemoveListener<PtAction<CheckExpeditionHeroDateDown>>(26003, _OnCheckExpeditionDataDown);
        ProtocolManager.RemoveListener<PtAction<GetExpeditionRewardDown[]>>(26006, _OnExpeditionRewardDown);
        ProtocolManager.RemoveListener<PtAction<WipeExpeditionFightResultDown[]>>(26008, _OnWipeExpeditionDataDown);
        ProtocolManager.RemoveListener<PtAction>(26002, _OnResetExpeditionDown);

        currentSelectReward = 0;
        currentSelectLevel = 0;

    }

    // ============================================================
    // Send

    public void GetExpeditionData()
    {
        // The reply goes to _OnExpeditionDataDown, which rebuilds the hero state and refreshes the
        // main panel.
        ProtocolManager.instance.SendMessage(26000, null);
    }


    public void SendResetExpedition(byte difficulty)
    {
        // The reply carries only an error code and goes to _OnResetExpeditionDown.
        ProtocolManager.instance.SendMessage(26002, difficulty);
    }

    /// <summary>
    /// 选择副本难度
    /// </summary>
    /// <param name="difficulty">Difficulty.</param>
    public void SetupExpeditionDifficulty(byte difficulty)
    {
        ProtocolManager.instance.SendMessage(26007, difficulty);
    }

    /// <summary>
    ///  一键扫荡
    /// </summary>
    public void WipeExpedition()
    {
        ProtocolManager.instance.SendMessage(26008, null);
    }

    public void CheckExpeditionHeroData(short level)
    {
        // The reply goes to _OnCheckExpeditionDataDown, which opens the other-team panel.
        CheckExpeditionHeroDateUp up = new CheckExpeditionHeroDateUp();
        up.level = level;
        ProtocolManager.instance.SendMessage(26003, up);
    }

    /// <summary>
    /// 一键领取奖励
    /// </summary>
    public void GetExpeditionReward()
    {
        // The reply goes to _OnExpeditionRewardDown, which sorts the rewards and opens the
        // get-reward panel.
        ProtocolManager.instance.SendMessage(26006, null);
    }

    private void _OnWipeExpeditionDataDown(int errCode, WipeExpeditionFightResultDown[] down = null)
    {
        if (errCode == 0)
        {
            _getWipeExpeditionRewarDown = down;
            for(int i = 0; i < down.Length; i++)
            {
                // Returning 1 when d1.type is smaller puts larger types first. Within one type,
                // goods of goods type 5 go after the others, and a zero itemTplId on either side
                // counts as equal. Example: reward types 1, 3, 3 sort as 3, 3, 1. Array.Sort is
                // not stable, so entries that compare equal may swap.
                System.Array.Sort<GetExpeditionRewardDown>(getWipeExpeditionRewardDown[i].items , (d1 , d2) =>
                {
                    if (d1.type < d2.type)
                    {
                        return 1;
                    }
                    else if (d1.type == d2.type)
                    {
                        if (d1.itemTplId == 0 || d2.itemTplId == 0)
                        {
                            return 0;
                        }
                        else
                        {
                            // Both lookups run on every comparison of two equal-type entries with
                            // non-zero ids, so each of those template ids must resolve to a goods
                            // entry.
                            GoodsEntity info1 = ItemManager.instance.GetGoodsEntity(d1.itemTplId);
                            GoodsEntity info2 = ItemManager.instance.GetGoodsEntity(d2.itemTplId);

                            if (info1.type == 5 && info2.type != 5)
                            {
                                return 1;
                            }
                            else if (info2.type == 5 && info1.type != 5)
                            {
                                return -1;
                            }
                            else
                            {
                                return 0;
                            }
                        }
                    }
                    else
                    {
                        return -1;
                    }
                });
            }

            SendNotification(ExpeditionNote.SHOW_WIPE_EXPEDITION_REWARD_PANEL);
            // Requests 26000 again, so the cached data and the main panel catch up with the wipe.
            GetExpeditionData();
        }
        else
        {
            Log.Debug("获得扫荡下发数据失败" + errCode);
        }
    }

    private void _OnExpeditionRewardDown(int errCode , GetExpeditionRewardDown[] down = null)
    {
        if(errCode == 0)
        {
            _getExpeditionRewardDown = down;
            // Uses the same ordering rule as the wipe handler, so the get-reward panel lists the
            // rewards in this order.
            System.Array.Sort<GetExpeditionRewardDown>(getExpeditionRewardDown, (d1, d2) =>
            {
                if (d1.type < d2.type)
                {
                    return 1;
                }
                else if (d1.type == d2.type)
                {
                    if (d1.itemTplId == 0 || d2.itemTplId == 0)
                    {
                        return 0;
                    }
                    else
                    {
                        GoodsEntity info1 = ItemManager.instance.GetGoodsEntity(d1.itemTplId);
                        GoodsEntity info2 = ItemManager.instance.GetGoodsEntity(d2.itemTplId);

                        if (info1.type == 5 && info2.type != 5)
                        {
                            return 1;
                        }
                        else if (info2.type == 5 && info1.type != 5)
                        {
                            return -1;
                        }
                        else
                        {
                            return 0;
                        }
                    }
                }
                else
                {
                    return -1;
                }
            });
            SendNotification(ExpeditionNote.SHOW_GET_EXPEDITION_REWARD_PANEL);
        }
    }

    // =============================================================================
    // Listen

    // 处理读取这下发数据
    private void _OnCheckExpeditionDataDown(int errCode, CheckExpeditionHeroDateDown down = null)
    {
        if(errCode == 0)
        {
            // Stored before the note so the other-team panel can read it in the refresh that
            // follows its creation.
            _checkExpeditionHeroDateDown = down;
            SendNotification(ExpeditionNote.SHOW_EXPEDITION_OTHER_TEAMDATA_PANEL);
        }
    }

    private void _OnExpeditionHeroDataDown(int errCode, UpdateExpeditionDateDown down = null)
    {
        if (errCode == 0)
        {
            // Patches only two fields of the cached 26000 reply, so a successful 26000 reply must
            // have arrived first.
            getExpeditionDataDown.currentLevel = down.currentLevel;
            getExpeditionDataDown.getRewardCount = down.getRewardCount;
            SendNotification(ExpeditionNote.UPDATE_EXPEDITION_PANEL);
        }
    }

    // 处理读取这下发数据
    private void _OnExpeditionDataDown(int errCode, GetExpeditionDateDown down = null)
    {
        if (errCode == 0)
        {
            _getExpeditionDataDown = down;
            if(getExpeditionDataDown.usedHeroList.Length > 0)
            {
                HeroManager.instance.usedHeroData = new Dictionary<string, HeroManager.UserHeroData>();
                for(int i = 0; i < getExpeditionDataDown.usedHeroList.Length; i++)
                {
                    // The key is the owner id and the hero template id joined by an underscore:
                    // owner 42 with template 7 gives "42_7". Dictionary.Add throws if the list
                    // repeats a pair.
                    HeroManager.instance.usedHeroData.Add(getExpeditionDataDown.usedHeroList[i].owerId + "_" + getExpeditionDataDown.usedHeroList[i].heroTplId,
                    new HeroManager.UserHeroData { heroHp = getExpeditionDataDown.usedHeroList[i].heroHp, heroMp = getExpeditionDataDown.usedHeroList[i].heroMp, maxHp = getExpeditionDataDown.usedHeroList[i].maxHp });
                }

                // Prunes team slot 3 of the local player's heroes whose recorded heroHp is 0. With
                // playerId 42, team [7, 9] and "42_7" at hp 0, the saved team becomes [9]. Heroes
                // with no entry are kept.
                List<int> heroIds = HeroManager.instance.GetTeamIDsFromPlayerPrefs(3);
                Log.Debug(heroIds.Count);
                Log.Debug(HeroManager.instance.usedHeroData.Count);
                if (heroIds.Count > 0 && HeroManager.instance.usedHeroData.Count > 0)
                {
                    heroIds.RemoveAll(item =>
                    {
                        return HeroManager.instance.usedHeroData.ContainsKey(PlayerManager.instance.playerId + "_" + item)
                               && HeroManager.instance.usedHeroData[PlayerManager.instance.playerId + "_" + item].heroHp == 0;
                    });
                }
                HeroManager.instance.SaveTeamIDsFromPlayerPrefs(3, heroIds);
            }
            else
            {
                // An empty used-hero list leaves an empty dictionary and does not touch the saved
                // team.
                HeroManager.instance.usedHeroData = new Dictionary<string, HeroManager.UserHeroData>();
            }

            SendNotification(ExpeditionNote.UPDATE_EXPEDITION_PANEL);
        }
        else
        {
            Log.Debug("等级不足");
            Log.Debug("errCode" + errCode);
        }
    }

    /// <summary>
    /// 保存进出副本前的panel位置
    /// </summary>
    /// <param name="pos"></param>
    public void SaveExpedionPanelPos(Vector3 pos)
    {
        // Kept only in memory; OnRegister and a successful reset set it back to zero.
        expeditionPanelPos = pos;
    }
}
