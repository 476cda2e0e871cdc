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
            case MsgName.GET_LOTTERY_DATA:
                {
                    proxy.GetLotteryData();//---抽奖界面数据keyPoint
                }
                break;
            case MsgName.BUY_LOTTERY_GOODS:
                {
                    int GoodsId = (int)notification.Body;
                    proxy.BuyLotteryGoods(GoodsId); //---点击item
                }
                break;
            case MsgName.GET_INTERSTELLAR_LOTTERY_DATE:
                {
                    proxy.GetInterstellarLotteryDate();
                }
                break;
            default:
                break;
        }
    }

}
