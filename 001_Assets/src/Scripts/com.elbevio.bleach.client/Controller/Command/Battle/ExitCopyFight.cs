/*
 * Handles leaving a battle. The notification body is an array holding the battle's MutualDotaData
 * and a flag for moving on automatically. For Normal, Elite and Activity battles the camera
 * returns to the map and the book proxy is pointed at a turn. Each shop or lottery flag set in
 * MysteryShopTimeManager is then cleared and offered through an alert. Other battle types do
 * nothing here.
 */
using PureMVC.Interfaces;
using PureMVC.Patterns;

public class ExitCopyFight : SimpleCommand
{
    public override void Execute(INotification notification)
    {
        // param[0] must be MutualDotaData and param[1] a boxed bool, because the cast on param[1]
        // requires a bool.
        object[] param = notification.Body as object[];

        MutualDotaData mutual = param[0] as MutualDotaData;
		bool isAutoNext = (bool)param[1];

        if ( mutual.type == DotaType.Normal || mutual.type == DotaType.Elite )
        {
			CameraControl.instance.Change(CameraData.Type.MAP);
            BookProxy bookProxy = Facade.RetrieveProxy(BookProxy.NAME) as BookProxy;
            if ( bookProxy != null )
            {
				// With auto-next, the turn after the finished one in BookManager order is opened,
				// and the last turn reopens itself. For example, finishing turn 3 of 5 goes to
				// turn 4, while finishing turn 5 stays on turn 5.
				if(isAutoNext)
				{
					// When the id is not in the list, FindIndex returns -1, which passes the bound
					// test and selects turns[0].
					int index = BookManager.instance.turns.FindIndex(t=>t.id == mutual.id);
					
					if(index < BookManager.instance.turns.Count - 1)
					{
						bookProxy.GotoTurn(BookManager.instance.turns[index+1].id);
					}
					else
					{
						bookProxy.GotoTurn(mutual.id);
					}
				}
				else
				{
                	bookProxy.GotoTurn(mutual.id);
				}
            }
			
			// Each flag is reset before its alert is built, so that prompt appears once. Several
			// set flags each open their own alert, and each alert's callback sends its jump
			// notification.
			if(MysteryShopTimeManager.Instance.FindMysteryShop)
			{
				MysteryShopTimeManager.Instance.FindMysteryShop = false;
				
				Pool.GetUI<Alert>("GUI_Alert",true).SetAlertInfo(Basic.Managers.OTManager.Get("activity_whether_go_to_mysteryshop"), () =>
				{
					Facade.SendNotification("SHOW_SHOP_BY_JUMP",ShopCommodity.ShopType.MYSTERYSHOP);
				});
			}
			
			if(MysteryShopTimeManager.Instance.FindBlackShop)
			{
				MysteryShopTimeManager.Instance.FindBlackShop = false;
				
				Pool.GetUI<Alert>("GUI_Alert",true).SetAlertInfo(Basic.Managers.OTManager.Get("activity_whether_go_to_blackshop"), () =>
				{
					Facade.SendNotification("SHOW_SHOP_BY_JUMP",ShopCommodity.ShopType.BLACK);
				});
			}
			
			if(MysteryShopTimeManager.Instance.FindInterstellarLottery)
			{
				MysteryShopTimeManager.Instance.FindInterstellarLottery = false;
				
				Pool.GetUI<Alert>("GUI_Alert",true).SetAlertInfo(Basic.Managers.OTManager.Get("activity_whether_go_to_interstellar"), () =>
				{
					Facade.SendNotification("SHOW_INTERSTELLAR_LOTTERY");
				});
			}
        }
        else if ( mutual.type == DotaType.Activity )
        {
			CameraControl.instance.Change(CameraData.Type.MAP);
            BookProxy bookProxy = Facade.RetrieveProxy(BookProxy.NAME) as BookProxy;
            if ( bookProxy != null )
            {
                bookProxy.GotoTurn(mutual.id);
            }
			
			if(MysteryShopTimeManager.Instance.FindMysteryShop)
			{
				MysteryShopTimeManager.Instance.FindMysteryShop = false;
				
				Pool.GetUI<Alert>("GUI_Alert",true).SetAlertInfo(Basic.Managers.OTManager.Get("activity_whether_go_to_mysteryshop"), () =>
				{
					Facade.SendNotification("SHOW_SHOP_BY_JUMP",ShopCommodity.ShopType.MYSTERYSHOP);
				});
			}
			
			if(MysteryShopTimeManager.Instance.FindBlackShop)
			{
				MysteryShopTimeManager.Instance.FindBlackShop = false;
				
				Pool.GetUI<Alert>("GUI_Alert",true).SetAlertInfo(Basic.Managers.OTManager.Get("activity_whether_go_to_blackshop"), () =>
				{
					Facade.SendNotification("SHOW_SHOP_BY_JUMP",ShopCommodity.ShopType.BLACK);
				});
			}
			
			if(MysteryShopTimeManager.Instance.FindInterstellarLottery)
			{
				MysteryShopTimeManager.Instance.FindInterstellarLottery = false;
				
				Pool.GetUI<Alert>("GUI_Alert",true).SetAlertInfo(Basic.Managers.OTManager.Get("activity_whether_go_to_interstellar"), () =>
				{
					Facade.SendNotification("SHOW_INTERSTELLAR_LOTTERY");
				});
			}
        }
    }
}
