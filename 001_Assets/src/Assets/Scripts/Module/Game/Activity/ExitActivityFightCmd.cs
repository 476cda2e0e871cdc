/*
 * Runs when a battle ends. For activity battles it restarts background music, returns the camera
 * to the main view and offers to jump to any shop or lottery found during the fight.
 */
using System;
using Basic.Managers;
using NetProtocol;
using PureMVC.Interfaces;
using PureMVC.Patterns;
using UnityEngine;

public class ExitActivityFightCmd : SimpleCommand
{
    private BookTurn _turn;
    public override void Execute(INotification notification)
    {
        // The body is an object array whose first element is the ended battle's MutualDotaData.
        object[] exitObject = (object[])notification.Body;
        MutualDotaData md = (MutualDotaData)exitObject[0];
        if (md.type == DotaType.Activity)
        {
            Audio.PlayBGM();
            CameraControl.instance.Change(CameraData.Type.main);
            // Each found flag is cleared before its alert is shown, so the offer appears once per
            // find. Several flags set together each open their own alert.
            if (MysteryShopTimeManager.Instance.FindMysteryShop)
            {
                MysteryShopTimeManager.Instance.FindMysteryShop = false;
                Pool.GetUI<Alert>("GUI_Alert").SetAlertInfo(OTManager.Get("activity_whether_go_to_mysteryshop"), () =>
                {
                    // Confirming sends the jump note with the matching shop type; the null
                    // argument leaves the cancel action empty.
                    Facade.SendNotification("SHOW_SHOP_BY_JUMP", ShopCommodity.ShopType.MysteryShop);
                }, null);
            }
            if (MysteryShopTimeManager.Instance.FindBlackShop)
            {
                MysteryShopTimeManager.Instance.FindBlackShop = false;
                Pool.GetUI<Alert>("GUI_Alert").SetAlertInfo(OTManager.Get("activity_whether_go_to_blackshop"), () =>
                {
                    Facade.SendNotification("SHOW_SHOP_BY_JUMP", ShopCommodity.ShopType.BlackShop);
                }, null);
            }
            if (MysteryShopTimeManager.Instance.FindInterstellarLottery)
            {
                MysteryShopTimeManager.Instance.FindInterstellarLottery = false;
                Pool.GetUI<Alert>("GUI_Alert").SetAlertInfo(OTManager.Get("activity_whether_go_to_interstellar"), () =>
                {
                    Facade.SendNotification("SHOW_INTERSTELLAR_LOTTERY");
                }, null);
            }
        }
    }
}
