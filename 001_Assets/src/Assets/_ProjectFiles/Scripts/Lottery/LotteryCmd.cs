/*
 * Turns three lottery notifications into LotteryProxy requests. Purchase needs a boxed int goods
 * id in the notification body. Any other name does nothing.
 */
using UnityEngine;
using PureMVC.Interfaces;
using PureMVC.Patterns;

public class LotteryCmd : SimpleCommand
{
    public static string NAME = "LotteryCmd";
    public override void Execute(INotification notification)
    {
        var proxy = (Facade.RetrieveProxy(LotteryProxy.NAME) as LotteryProxy);

        switch (notification.Name)
        {
            case LotteryNotes.GET_LOTTERY_DATA:
                {
                    proxy.GetLotteryData();//---抽奖界面数据keyPoint
                }
                break;
            case LotteryNotes.BUY_LOTTERY_GOODS:
                {
                    // The cast throws if the body is not a boxed int.
                    int GoodsId = (int)notification.Body;
                    proxy.BuyLotteryGoods(GoodsId); //---点击item
                }
                break;
            case LotteryNotes.GET_INTERSTELLAR_LOTTERY_DATE:
                {
                    proxy.GetInterstellarLotteryDate();
                }
                break;
            default:
                break;
        }
    }

}
