/*
 * Keeps the client-side growth fund state and updates it from four server responses. Investment
 * broadcasts arrive as whole arrays, and the last two are kept so HasNewInvestInfo can pick out
 * only the new entries. Player data (bought funds and claimed reward levels) comes from the server
 * once and is then patched locally after each successful buy or claim. Those patches use ids
 * stored beforehand through buyFundId and SetRewardInfo, so those must be set before the matching
 * response arrives. AddInvestInfo keeps a separate rolling list capped at ten entries.
 */
using Basic;
using Basic.Managers;
using Basic.Net;
using Basic.Net.Protocol;
using NetProtocol;
using System;
using System.Collections.Generic;
using UnityEngine;
using PureMVC.Interfaces;
using PureMVC.Patterns;

public class GrowthFundProxy : Proxy
{
    /// <summary>
    /// Declared with new to hide the base NAME; the constructor passes it to the base.
    /// </summary>
    public static new string NAME = "GrowthFundProxy";

    /// <summary>
    /// Fund ids, compared with the id field of records and data.
    /// </summary>
    public const int normal = 1;
    public const int advanced = 2;

    /// <summary>
    /// Operation codes carried by investment records.
    /// </summary>
    public const int operation_buy = 1;
    public const int operation_get_reward = 2;
    public const int invest_info_max_size = 10;

    /// <summary>
    /// Stays -1 until set; the buy response appends whatever it holds at that moment.
    /// </summary>
    private int _buyFundId = -1;

    public bool onClickBtnGrowthFund;

    /// <summary>
    /// Rolling list fed only by AddInvestInfo, oldest entry first; OnRemove does not clear it.
    /// </summary>
    public List<GetGrowthFundInvestInfoCmdDown> investInfo = new List<GetGrowthFundInvestInfoCmdDown>();

    /// <summary>
    /// The previous and latest server arrays; each new response shifts latest into previous.
    /// </summary>
    public GetGrowthFundInvestInfoCmdDown[] investInfoOld;
    public GetGrowthFundInvestInfoCmdDown[] investInfoNew;

    /// <summary>
    /// Null until a data response or the first successful buy creates it.
    /// </summary>
    public GetGrowthFundDataCmdDown growthFundData;

    /// <summary>
    /// Stored by SetRewardInfo and read by the claim response; both stay -1 until set.
    /// </summary>
    private int _rewardInfoId = -1;
    private int _rewardInfoLevel = -1;

    public GrowthFundProxy()
           : base(NAME)
    {

    }

    public int buyFundId
    {
        get { return _buyFundId; }
        set { _buyFundId = value; }
    }

    /// <summary>
    ///  当Proxy注册到PureMVC框架的时候，调用此方法
    /// </summary>
    override public void OnRegister()
    {
        // Each protocol id is paired with its handler; OnRemove must remove exactly the same
        // pairs.
        ProtocolManager.AddListener<PtAction<GetGrowthFundInvestInfoCmdDown[]>>(41003, _OnGetGrowthFundInvestInfoDown);
        ProtocolManager.AddListener<PtAction<GetGrowthFundDataCmdDown>>(41004, _OnGetGrowthFundDataDown);
        ProtocolManager.AddListener<PtAction>(41002, _OnGetGrowthFundRewardDown);
        ProtocolManager.AddListener<PtAction>(41001, _OnBuyGrowthFundDown);
    }

    /// <summary>
    /// 当Proxy从PureMVC框架移除的时候，调用此方法
    /// </summary>
    override public void OnRemove()
    {
        investInfoOld = null;
        investInfoNew = null;
        growthFundData = null;
        ProtocolManager.RemoveListener<PtAction<GetGrowthFundInvestInfoCmdDown[]>>(41003, _OnGetGrowthFundInvestInfoDown);
        ProtocolManager.RemoveListener<PtAction<GetGrowthFundDataCmdDown>>(41004, _OnGetGrowthFundDataDown);
        ProtocolManager.RemoveListener<PtAction>(41002, _OnGetGrowthFundRewardDown);
        ProtocolManager.RemoveListener<PtAction>(41001, _OnBuyGrowthFundDown);
    }

    #region Up

    #endregion

    #region Down
    /// <summary>
    /// 服务器返回成长基金投资信息
    /// </summary>
    /// <param name="down"></param>
    private void _OnGetGrowthFundInvestInfoDown(int errorCode, GetGrowthFundInvestInfoCmdDown[] down)
    {
        if (errorCode == 0)
        {
            // Shifting before assigning means HasNewInvestInfo always compares the two most recent
            // arrays; the notification fires only after both are in place.
            investInfoOld = investInfoNew;
            investInfoNew = down;

            SendNotification("UPDATE_GROWTH_FUND_INVEST_INFO");
        }
        else
        {
            Log.Debug(" errorCode:  " + errorCode);
        }
    }

    /// <summary>
    /// 返回成长基金中玩家的数据
    /// </summary>
    /// <param name="errorCode"></param>
    /// <param name="down"></param>
    private void _OnGetGrowthFundDataDown(int errorCode, GetGrowthFundDataCmdDown down = null)
    {
        if (errorCode == 0)
        {
            // Replaces the whole object; any local patches from earlier buys or claims are
            // overwritten.
            growthFundData = down;
        }
        else
        {
            Log.Debug(" errorCode:  " + errorCode);
        }

    }

    /// <summary>
    /// 当前基金是否购买了
    /// </summary>
    /// <returns></returns>
    public bool HasBoughtFund(int id)
    {
        if (growthFundData == null)
        {
            return false;
        }

        // A null or empty bought list counts as not bought.
        if (growthFundData.boughtFund == null || growthFundData.boughtFund.Length == 0)
        {
            return false;
        }

        return Array.Exists(growthFundData.boughtFund, (it) => it == id);
    }

    /// <summary>
    /// Does not null-check growthFundData; both callers run HasBoughtFund first, which returns
    /// before this point when the data is null.
    /// </summary>
    private bool _PreGottenCheck(int id)
    {
        if (!Array.Exists(growthFundData.boughtFund, (it) => it == id))
        {
            return false;
        }

        if (growthFundData.gottenFundRewards == null || growthFundData.gottenFundRewards.Length == 0)
        {
            return false;
        }

        return true;
    }

    /// <summary>
    /// 由Id和lvl判断是否已经领取
    /// </summary>
    /// <param name="id">成长基金Id</param>
    /// <param name="level">成长基金领取档位</param>
    /// <returns></returns>
    public bool HaveGottenFundReward(int id, int level)
    {
        // A fund not bought reports true, so it reads the same as already claimed.
        if (!HasBoughtFund(id))
        {
            return true;
        }

        if (_PreGottenCheck(id))
        {
            // Uses the first record for the id. Example: a record {id 2, levels [1,3]} gives true
            // for level 3 and false for level 2.
            GottenFundReward item = Array.Find(growthFundData.gottenFundRewards, (it) => it.id == id);

            if (item == null || item.levels == null || item.levels.Length == 0 || !Array.Exists(item.levels, (it) => it == level))
            {
                return false;
            }

            return true;
        }
        else
        {
            return false;
        }
    }

    /// <summary>
    /// 由Id和lvl判断是否已经领取
    /// </summary>
    /// <param name="id">成长基金Id</param>
    /// <param name="levels">成长基金领取档位数组</param>
    /// <returns></returns>
    public bool HaveGottenFundRewardAll(int id, int[] levels)
    {
        // A null or empty level list logs and reports true.
        if (levels == null || levels.Length <= 0)
        {
            Log.Debug(" ===========>> 传入参数错误！");
            return true;
        }

        if (!HasBoughtFund(id))
        {
            return true;
        }

        if (_PreGottenCheck(id))
        {
            GottenFundReward item = Array.Find(growthFundData.gottenFundRewards, (it) => it.id == id);

            // Every requested level must be recorded. Example: levels [1,3] against a record with
            // [1] returns false when it reaches 3.
            for (int i = 0; i < levels.Length; i++)
            {
                if (item == null || item.levels == null || item.levels.Length <= 0 || !Array.Exists(item.levels, (it) => it == levels[i]))
                {
                    return false;
                }
            }

            return true;
        }
        else
        {
            return false;
        }
    }

    /// <summary>
    /// 设置拿到奖励的的信息
    /// </summary>
    /// <param name="id"></param>
    /// <param name="level"></param>
    public void SetRewardInfo(int id, int level)
    {
        // Must be called before the claim response arrives; the values persist until the next
        // call.
        _rewardInfoId = id;
        _rewardInfoLevel = level;
    }

    /// <summary>
    /// 领取返利 的回调
    /// </summary>
    /// <param name="errorCode"></param>
    private void _OnGetGrowthFundRewardDown(int errorCode)
    {
        if (errorCode == 0)
        {
            // Assumes growthFundData exists. With no claims recorded yet, a single record holding
            // just this level is created.
            if (growthFundData.gottenFundRewards == null || growthFundData.gottenFundRewards.Length == 0)
            {
                growthFundData.gottenFundRewards = new GottenFundReward[1];
                growthFundData.gottenFundRewards[0] = new GottenFundReward { id = _rewardInfoId, levels = new int[] { _rewardInfoLevel } };
            }
            else
            {
                // Rebuilds the array: records for other ids are kept in order, and this id's
                // record is appended last with the new level added. Example: [{1,[1]},{2,[1]}]
                // after claiming id 1 level 2 becomes [{2,[1]},{1,[1,2]}].
                List<GottenFundReward> tempList = new List<GottenFundReward>();
                tempList.AddRange(Array.FindAll(growthFundData.gottenFundRewards, (it) => it.id != _rewardInfoId));

                GottenFundReward item = Array.Find(growthFundData.gottenFundRewards, (it) => it.id == _rewardInfoId);
                if (item == null)
                {
                    item = new GottenFundReward { id = _rewardInfoId, levels = new int[] { _rewardInfoLevel } };
                }
                else
                {
                    Array.Resize(ref item.levels, item.levels.Length + 1);
                    item.levels[item.levels.Length - 1] = _rewardInfoLevel;
                }

                tempList.Add(item);
                growthFundData.gottenFundRewards = tempList.ToArray();
            }

            // The notification goes out before the template lookup, so listeners see the updated
            // data even if the lookup below fails.
            SendNotification("UPDATE_GROWTH_FUND_DATA");

            GrowthFundTplItem growthTplItem = Array.Find(TPLManager.instance.growthFundTplItems, (it) => it.id == _rewardInfoId);

            GrowthFundRewardTplItem tplItem = Array.Find(growthTplItem.rewards, (it) => it.level == _rewardInfoLevel);

            GoodsSpec[] goodsSpec = tplItem.items;

            // Shows an alert listing the goods from the template for the claimed id and level.
            GameObject go = Pool.GetUI("GUI_AlertPanel");

            go.GetComponent<AlertPanel>().SetAlertInfo(OTManager.Get("gui_TCR_gain"), goodsSpec, null, null);
        }
        else
        {
            Log.Debug(" ===errorCode : + " + errorCode);
        }
    }

    /// <summary>
    /// 购买成长基金的回调
    /// </summary>
    private void _OnBuyGrowthFundDown(int errorCode)
    {
        if (errorCode == 0)
        {
            // Without data yet, an object holding only the bought list is created.
            if (growthFundData == null)
            {
                growthFundData = new GetGrowthFundDataCmdDown();
                growthFundData.boughtFund = new int[1];
                growthFundData.boughtFund[0] = _buyFundId;

            }
            else
            {
                List<int> tempList = new List<int>();

                if (growthFundData.boughtFund != null && growthFundData.boughtFund.Length > 0)
                {
                    tempList.AddRange(growthFundData.boughtFund);
                }

                // Appended without a duplicate check; a repeated id leaves HasBoughtFund's answer
                // unchanged.
                tempList.Add(_buyFundId);
                growthFundData.boughtFund = tempList.ToArray();
            }
        }
        else
        {
            Log.Debug(" errorCode:  " + errorCode);
        }
    }

    #endregion

    /// <summary>
    /// 是否有新的底部滚动信息 信息
    /// </summary>
    public GetGrowthFundInvestInfoCmdDown[] HasNewInvestInfo()
    {
        // If either array is missing or empty, the whole latest array (possibly null or empty) is
        // treated as new.
        if (investInfoOld == null || investInfoOld.Length <= 0 || investInfoNew == null || investInfoNew.Length <= 0)
        {
            return investInfoNew;
        }

        // The same length with an equal last entry means nothing is new, and the method returns
        // null. Otherwise it walks back from the newest entry until it meets old's last entry.
        // Example: old [A,B,C] and new [B,C,D,E] collect E and D, stop at C, and the reverse
        // yields [D,E]. If old's last entry is absent, the whole new array is returned.
        if (investInfoOld.Length != investInfoNew.Length || !IsTheSame(investInfoOld[investInfoOld.Length - 1], investInfoNew[investInfoNew.Length - 1]))
        {
            List<GetGrowthFundInvestInfoCmdDown> dataList = new List<GetGrowthFundInvestInfoCmdDown>();

            for (int i = investInfoNew.Length - 1; i >= 0; i--)
            {
                if (!IsTheSame(investInfoOld[investInfoOld.Length - 1], investInfoNew[i]))
                {
                    dataList.Add(investInfoNew[i]);
                }
                else
                {
                    break;
                }
            }

            dataList.Reverse();

            return dataList.ToArray();
        }

        return null;
    }

    /// <summary>
    ///  判断两种成长基金的投资信息是否相同
    /// </summary>
    /// <returns></returns>
    public bool IsTheSame(GetGrowthFundInvestInfoCmdDown old, GetGrowthFundInvestInfoCmdDown cur)
    {
        // Equality uses operation, level, id and playerId only; playerName is ignored, and a null
        // on either side gives false.
        if (old != null && cur != null && old.operation == cur.operation && old.level == cur.level && old.id == cur.id && old.playerId == cur.playerId)
        {
            return true;
        }
        return false;
    }

    public void AddInvestInfo(GetGrowthFundInvestInfoCmdDown[] info)
    {
        if (info != null && info.Length > 0)
        {
            // Appends first, then drops from the front. Example: 8 entries plus 5 gives 13, so the
            // 3 oldest are removed, leaving 10.
            investInfo.AddRange(info);

            while (investInfo.Count > invest_info_max_size)
            {
                investInfo.RemoveAt(0);
            }
        }
    }

    /// <summary>
    /// Single-record form with the same trimming; a null record is ignored.
    /// </summary>
    public void AddInvestInfo(GetGrowthFundInvestInfoCmdDown info)
    {
        if (info != null)
        {
            investInfo.Add(info);

            while (investInfo.Count > invest_info_max_size)
            {
                investInfo.RemoveAt(0);
            }
        }
    }

}
