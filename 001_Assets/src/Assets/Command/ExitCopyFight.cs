/*
 * Handles leaving a Normal or Elite copy battle. The body is {MutualDotaData, bool isWin}. The
 * camera returns to UI, the book jumps back to the chapter of the fought turn, and each pending
 * shop or lottery discovery becomes a prompt.
 */
using System;
using PureMVC.Interfaces;
using PureMVC.Patterns;
using Access;
using Basic.Core;
using NetProtocol;
using Basic.UI;
using Basic.Managers;
using Config;

public class ExitCopyFightCmd : SimpleCommand
{
    public override void Execute(INotification notification)
    {
        object[] args = notification.Body as object[];
        MutualDotaData dotaData = args[0] as MutualDotaData;
        bool isWin = (bool)args[1];
        if (dotaData.type == DotaType.Normal || dotaData.type == DotaType.Elite)
        {
            CameraControl.instance.Change(CameraData.Type.UI);
            BookProxy bookProxy = Facade.RetrieveProxy(BookProxy.NAME) as BookProxy;
            if (bookProxy != null)
            {
                if (isWin)
                    this.SendNotification("HIDE_BATTLE_LEVEL_PANEL");
                bookProxy.GoToPage(BookManager.instance.GetBookTurn(dotaData.id).chapter);
            }

            // Each flag is cleared before its alert is shown, so each discovery prompts once. If
            // several flags are set, several alerts open in this order: mystery shop, black
            // market, interstellar lottery.
            if (MysteryShopTimeManager.Instance.FindMysteryShop)
            {
                MysteryShopTimeManager.Instance.FindMysteryShop = false;
                Alert alert = Pool.GetUI<Alert>("GUI_Alert");
                // The confirm callback jumps to the shop; the cancel callback is null.
                alert.SetAlertInfo(OTManager.Get("copy_whether_go_to_mysteryshop"), () =>
                {
                    Facade.SendNotification("SHOW_SHOP_BY_JUMP", ShopCommodity.ShopType.MYSTERYSHOP);
                }, null);
            }
            if (MysteryShopTimeManager.Instance.FindBlackShop)
            {
                MysteryShopTimeManager.Instance.FindBlackShop = false;
                Alert alert = Pool.GetUI<Alert>("GUI_Alert");
                alert.SetAlertInfo(OTManager.Get("activity_whether_go_to_blackshop"), () =>
                {
                    Facade.SendNotification("SHOW_SHOP_BY_JUMP", ShopCommodity.ShopType.BLACKMARKET);
                }, null);
            }
            if (MysteryShopTimeManager.Instance.FindInterstellarLottery)
            {
                MysteryShopTimeManager.Instance.FindInterstellarLottery = false;
                Alert alert = Pool.GetUI<Alert>("GUI_Alert");
                alert.SetAlertInfo(OTManager.Get("activity_whether_go_to_interstellar"), () =>
                {
                    Facade.SendNotification("SHOW_INTERSTELLAR_LOTTERY");
                }, null);
            }
        }  
    }
}
