/*
 * Sends the lottery requests, 23001 for lottery data, 23002 for a purchase and 23003 for
 * interstellar data, and handles the purchase reply. The reply listener on 23002 lives from
 * OnRegister to OnRemove.
 */
using UnityEngine;
using PureMVC.Interfaces;
using PureMVC.Patterns;
using Basic.Managers;
using Basic.Net.Protocol;
using Basic;
using Basic.Utils;

public class LotteryProxy : Proxy
{
    public static string NAME = "LotteryProxy";

    public LotteryProxy() : base(NAME){}
    
    public override void OnRegister()
    {
        ProtocolManager.AddListener<PtAction<NetProtocol.BuyLotteryGoodsResult>>(23002, _OnBuyComplete);
    }


    public override void OnRemove()
    {
        ProtocolManager.RemoveListener<PtAction<NetProtocol.BuyLotteryGoodsResult>>(23002, _OnBuyComplete);
    }

    /// <summary>
    /// Error codes other than SUCC are ignored. On success the result is stored in
    /// LotteryGoodsDownManager before SHOW_LOTTERYGOODS is sent, so the result panel opens with the
    /// new items.
    /// </summary>
    private void _OnBuyComplete(int errCode, NetProtocol.BuyLotteryGoodsResult down = null)
    {
        if (errCode == (int)NetProtocol.CErrorCode.SUCC)
        {
            Audio.PlayClip("OpenReward");
            int count = down.Item.Length;
            LotteryGoodsDownManager.Instance.UpdateData(down);
            SendNotification(LotteryNotes.SHOW_LOTTERYGOODS);
            SendNotification(LimitedTimeNotes.UPDATE_LIMITED_TIME_HERO_PANEL);
        }
    }
    public void GetLotteryData()
    {
        ProtocolManager.instance.SendMessage(23001, null);
    }

    public void GetInterstellarLotteryDate()
    {
        ProtocolManager.instance.SendMessage(23003, null);
    }

    public void BuyLotteryGoods(int GoodsId)
    {
        // The reply comes back on the same id, 23002, through _OnBuyComplete.
        ProtocolManager.instance.SendMessage(23002, new NetProtocol.LotteryUp() { goodsId = GoodsId });


    }
} 
