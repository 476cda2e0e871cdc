/*
 * Routes backpack notifications to BackPackProxy: SELL_GOODS passes its int[] body to SellGoods,
 * and USE_GOODS unpacks an int[] into UseGoods.
 */
using System.Collections.Generic;
using PureMVC.Interfaces;
using PureMVC.Patterns;
public class BackPackCmd:SimpleCommand
{
	public static string NAME = "BackPackCmd";
	private static Dictionary<string, int> _lastTime = null;
	public override void Execute (INotification notification)
	{
		BackPackProxy proxy = Facade.RetrieveProxy(BackPackProxy.NAME) as BackPackProxy;

		switch(notification.Name)
		{
		case BackPackNotes.SELL_GOODS:
			int[] sell_goods_info = notification.Body as int[];
			proxy.SellGoods(sell_goods_info);
			break;
		case BackPackNotes.USE_GOODS:
			int[] goods_info = notification.Body as int[];
			// A fourth element is optional. Example: {5, 1001, 2} uses two of goods 1001 for hero
			// 5, with time left at its default of 0.
			if (goods_info.Length > 3) {
				proxy.UseGoods (goods_info [0], goods_info [1], (short)goods_info [2], goods_info [3]);
			} else {
				proxy.UseGoods (goods_info [0], goods_info [1], (short)goods_info [2]);
			}
			break;

		}
	}
}
