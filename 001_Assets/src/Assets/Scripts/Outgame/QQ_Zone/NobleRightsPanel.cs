/*
 * Lists the daily gifts for every yellow VIP level, with one NobleGiftItem row per level from 1 to
 * maxYellowVipLevel. Beside the list it shows the year VIP extra gift for the account's current
 * level. The button sprites reflect whether the account is a VIP and whether it is a year VIP.
 * Unlike the other gift panels, _Dispose here sends no notification.
 */
using PureMVC.Patterns;
using UnityEngine;

public class NobleRightsPanel : Panel
{
	private Phalanx _phxDailyGift;
	private UIButton _btnClose;
	private UIButton _btnBecomeNoble;
	private UIButton _btnBecomeYearNoble;
	private UILabel _yearExtGiftName;
	private ItemDisplay _yearExtGift;

	private QQZoneProxy _proxy { get { return Facade.Instance.RetrieveProxy(QQZoneProxy.NAME) as QQZoneProxy; } }

	protected override void _Init()
	{
		_InitReference();
		_InitListener();
	}

	protected override void _PreStart()
	{
		hasMask = true;
	}

	private void _InitReference()
	{
		// Components are collected including inactive children, then picked out by name.
		Phalanx[] phalanxes = GetComponentsInChildren<Phalanx>(true);
		_phxDailyGift = UIUtil.GetComponentByName<Phalanx>(phalanxes, "phxGiftList");
		UIButton[] uiButtons = GetComponentsInChildren<UIButton>(true);
		_btnBecomeYearNoble = UIUtil.GetComponentByName<UIButton>(uiButtons, "btnBecomeYearNoble");
		_btnBecomeNoble = UIUtil.GetComponentByName<UIButton>(uiButtons, "btnBecomeNoble");
		_btnClose = UIUtil.GetComponentByName<UIButton>(uiButtons, "btnClose");
		
		Component c = UIUtil.GetChildByName<Component>(gameObject, "yearExtGift");
		_yearExtGift = c.gameObject.AddComponent<ItemDisplay>();
		_yearExtGiftName = UIUtil.GetChildByName<UILabel>(c.gameObject, "txtExtGiftName", true);
	}

	private void _InitListener()
	{
		Pool.GetComponent<UIEventListener>(_btnClose).onClick += _OnClickClose;
		Pool.GetComponent<UIEventListener>(_btnBecomeNoble).onClick += _OnClickBecomeNoble;
		Pool.GetComponent<UIEventListener>(_btnBecomeYearNoble).onClick += _OnClickBecomeYearNoble;
	}

	public void UpdateInfo()
	{
		//黄钻
		if (AccountManager.instance.qzoneUserInfo.is_yellow_vip == 1)
		{
			// A flag counts only when it equals exactly 1; any other value takes the else sprite.
			UIUtil.SetButtonSpriteName(_btnBecomeNoble, "HZ_anniu03");
		}
		else
		{
			UIUtil.SetButtonSpriteName(_btnBecomeNoble, "HZ_anniu01");
		}

		//年费黄钻
		if (AccountManager.instance.qzoneUserInfo.is_yellow_year_vip == 1)
		{
			UIUtil.SetButtonSpriteName(_btnBecomeYearNoble, "HZ_anniu04");
		}
		else
		{
			UIUtil.SetButtonSpriteName(_btnBecomeYearNoble, "HZ_anniu02");
		}

		//年费黄钻额外礼包
		GoodsSpec[] gArray = _proxy.GetYearVipExtGift(AccountManager.instance.qzoneUserInfo.yellow_vip_level);
		// Only the first extra gift entry is shown. Its list is keyed on the current level, with
		// the proxy's first-row fallback.
		GoodsEntity extGiftEntity = ItemManager.instance.GetGoodsEntity(gArray[0].goodsId);
		_yearExtGift.UpdateContent(extGiftEntity);
		_yearExtGiftName.text = extGiftEntity.goods_name + "x" + gArray[0].num;

		//每日赠送
		_phxDailyGift.Reset(QQZoneProxy.maxYellowVipLevel, 1, QQZoneProxy.maxYellowVipLevel);
		// Fills one row per level: i = 0 fills row 0 with level 1's gifts, up to i = 7 for level
		// 8. This needs Reset to leave maxYellowVipLevel items.
		for (int i = 0; i < QQZoneProxy.maxYellowVipLevel; i++)
		{
			gArray = _proxy.GetDailyGift(i+1);
			Pool.GetComponent<NobleGiftItem>(_phxDailyGift.items[i]).UpdateInfo(gArray, i + 1);
		}
	}

	private void _OnClickClose(GameObject go)
	{
		Facade.Instance.SendNotification("HIDE_NOBLE_RIGHTS_PANEL");
		Audio.PlayClickClose();
	}

	private void _OnClickBecomeNoble(GameObject go)
	{
		// The click sound plays before the web player check, so other builds still play it but
		// open nothing.
		Audio.PlayClickOk();
		if (Application.isWebPlayer == true)
		{
			Application.ExternalCall("linkApp", "http://pay.qq.com/qzone/index.shtml?aid=gameYOUR_APP_ID.op");
		}
	}

	private void _OnClickBecomeYearNoble(GameObject go)
	{
		Audio.PlayClickOk();

		if (Application.isWebPlayer == true)
		{
			// Same web-player-only call as above, with a different page address.
			Application.ExternalCall("linkApp", "http://pay.qq.com/qzone/index.shtml?aid=gameYOUR_APP_ID.yop&paytime=year");
		}
	}

	protected override void _Dispose()
	{
		Pool.GetComponent<UIEventListener>(_btnClose).onClick -= _OnClickClose;
		Pool.GetComponent<UIEventListener>(_btnBecomeNoble).onClick -= _OnClickBecomeNoble;
		Pool.GetComponent<UIEventListener>(_btnBecomeYearNoble).onClick -= _OnClickBecomeYearNoble;
	}
}
