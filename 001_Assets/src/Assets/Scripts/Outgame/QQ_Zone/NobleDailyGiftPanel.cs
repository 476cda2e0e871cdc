/*
 * Fills the daily gift panel from the account's yellow VIP state. It shows the current level's
 * daily gifts, a preview of the next level's gifts, and the year VIP extra gift, which stays
 * locked for accounts that are not year VIPs. The gift lists come from QQZoneProxy lookups. The
 * get button sends protocol 38002, and the proxy's reply hides this panel. Buttons are hooked in
 * _Init and unhooked in _Dispose.
 */
using PureMVC.Patterns;
using UnityEngine;
using Basic.Managers;

public class NobleDailyGiftPanel : Panel
{
	private UISprite _imgNobleLevel;
	private UISprite _imgExtLock;
	private UISprite _imgNextNobleLevel;

	private UILabel _txtExtContent;
	private UILabel _txtExtName;
	private ItemDisplay _extItem;

	private UIButton _btnGetGift;
	private UIButton _btnMoreNobleRights;
	private UIButton _btnClose;
	private UIButton _btnRenewal;
	private UIButton _btnBecomeYearNoble;

	private Phalanx _phxGiftList;
	private Phalanx _phxNextLevelGiftList;
	private UILabel _txtNextLevelContent;

	/// <summary>
	/// Retrieved from the facade on every access rather than cached, so the proxy must be
	/// registered whenever UpdateInfo runs.
	/// </summary>
	private QQZoneProxy _proxy { get {return Facade.Instance.RetrieveProxy(QQZoneProxy.NAME) as QQZoneProxy;} }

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
		// Children are searched within each group because names such as imgNobleLevel and
		// txtContent occur in more than one group.
		Component dailyGift = UIUtil.GetChildByName<Component>(gameObject, "dailyGift");
		
		_imgNobleLevel = UIUtil.GetChildByName<UISprite>(dailyGift.gameObject, "imgNobleLevel");
		_phxGiftList = UIUtil.GetChildByName<Phalanx>(dailyGift.gameObject, "phxGiftList");
		_btnRenewal = UIUtil.GetChildByName<UIButton>(dailyGift.gameObject, "btnRenewal");
		
		Component extGift = UIUtil.GetChildByName<Component>(gameObject, "extGift");
		
		_imgExtLock = UIUtil.GetChildByName<UISprite>(extGift.gameObject, "imgExtLock");
		_txtExtName = UIUtil.GetChildByName<UILabel>(extGift.gameObject, "txtExtName");
		_btnBecomeYearNoble = UIUtil.GetChildByName<UIButton>(extGift.gameObject, "btnYearNoble");
		_txtExtContent = UIUtil.GetChildByName<UILabel>(extGift.gameObject, "txtContent");
		// The extra gift's icon is an ItemDisplay added directly onto the extGift group node.
		_extItem = extGift.gameObject.AddComponent<ItemDisplay>();

		Component nextLevelGift = UIUtil.GetChildByName<Component>(gameObject, "nextLevelGift");
		
		_imgNextNobleLevel = UIUtil.GetChildByName<UISprite>(nextLevelGift.gameObject, "imgNobleLevel");
		_phxNextLevelGiftList = UIUtil.GetChildByName<Phalanx>(nextLevelGift.gameObject, "phxNextLevelGiftList");
		_txtNextLevelContent = UIUtil.GetChildByName<UILabel>(nextLevelGift.gameObject, "txtContent");

		_btnGetGift = UIUtil.GetChildByName<UIButton>(gameObject, "btnGetGift");
		_btnMoreNobleRights = UIUtil.GetChildByName<UIButton>(gameObject, "btnMoreNobleRights");
		_btnClose = UIUtil.GetChildByName<UIButton>(gameObject, "btnClose");
	}

	private void _InitListener()
	{
		Pool.GetComponent<UIEventListener>(_btnMoreNobleRights).onClick += _OnClickMoreNobleRights;
		Pool.GetComponent<UIEventListener>(_btnGetGift).onClick += _OnClickGetGift;
		Pool.GetComponent<UIEventListener>(_btnClose).onClick += _OnClickBtnClose;
		Pool.GetComponent<UIEventListener>(_btnRenewal).onClick += _OnClickRenewal;
		Pool.GetComponent<UIEventListener>(_btnBecomeYearNoble).onClick += _OnClickYearNoble;
	}

	/// <summary>
	/// Reads the account's yellow VIP info fresh on every call, so calling it again after a level
	/// change redraws all three sections.
	/// </summary>
	public void UpdateInfo()
	{
		//********************************************
		//每日礼包
		//********************************************
		//黄钻
		int vipLevel = AccountManager.instance.qzoneUserInfo.yellow_vip_level;
		//年费黄钻
		bool isYearVip = (AccountManager.instance.qzoneUserInfo.is_yellow_year_vip == 1);
		// A year VIP gets the lock hidden, a different button sprite and its own text key; other
		// accounts get the lock shown and the other key. The button sprite is left unchanged for
		// accounts that are not year VIPs.
		if (isYearVip == true)
		{
			_imgExtLock.gameObject.SetActive(false);
			UIUtil.SetButtonSpriteName(_btnBecomeYearNoble, "HZ_anniu04");
			_txtExtContent.text = OTManager.Get("be_year_yellow_vip_gift");
		}
		else
		{
			_imgExtLock.gameObject.SetActive(true);
			_txtExtContent.text = OTManager.Get("to_be_year_yellow_vip_gift");
		}
		//等级图标
		_imgNobleLevel.spriteName = "HZ_lv" + vipLevel;
		//当前等级黄钻奖励
		GoodsSpec[] gArray = _proxy.GetDailyGift(vipLevel);
		
		// Every current-level gift is drawn locked when the level is 0 or below. The loop relies
		// on Reset leaving at least gArray.Length items.
		_phxGiftList.Reset(1, gArray.Length, gArray.Length);
		for (int i = 0; i < gArray.Length; i++)
		{
			Pool.GetComponent<GiftItem>(_phxGiftList.items[i]).UpdateInfo(gArray[i], vipLevel <= 0);
		}

		//下一等级黄钻奖励
		if (vipLevel < QQZoneProxy.maxYellowVipLevel)
		{
			_imgNextNobleLevel.gameObject.SetActive(true);
			// Example: at level 3 the preview shows sprite HZ_lv4 and the gifts from
			// GetDailyGift(4).
			_imgNextNobleLevel.spriteName = "HZ_lv" + (vipLevel + 1);
			gArray = _proxy.GetDailyGift(vipLevel + 1);
			_phxNextLevelGiftList.Reset(1, gArray.Length, gArray.Length);
			// This loop counts the items rather than the array, so Reset must create exactly
			// gArray.Length items for the two to stay in step.
			for (int i = 0; i < _phxNextLevelGiftList.items.Count; i++)
			{
				Pool.GetComponent<GiftItem>(_phxNextLevelGiftList.items[i]).UpdateInfo(gArray[i], false);
			}
		}
		else
		{
			//已达到最大等级，没有下一级了
			_txtNextLevelContent.text = OTManager.Get("be_max_yellow_vip_level");
		}
		

		//********************************************
		//年费黄钻额外礼包
		//********************************************
		GoodsSpec[] gArray2 = _proxy.GetYearVipExtGift(AccountManager.instance.qzoneUserInfo.yellow_vip_level);
		// Only the first entry of the year VIP extra list is shown, with its name and count. The
		// list is fetched by the same level as the daily gifts.
		GoodsEntity extGiftEntity = ItemManager.instance.GetGoodsEntity(gArray2[0].goodsId);
		_extItem.UpdateContent(extGiftEntity);
		_txtExtName.text = extGiftEntity.goods_name + "x" + gArray2[0].num;
	}

	private void _OnClickBtnClose(GameObject go)
	{
		Facade.Instance.SendNotification("HIDE_DAILY_GIFT_PANEL");
		Audio.PlayClickClose();
	}

	private void _OnClickMoreNobleRights(GameObject go)
	{
		Facade.Instance.SendNotification("SHOW_NOBLE_RIGHTS_PANEL");
		Audio.PlayClickOk();
	}

	private void _OnClickGetGift(GameObject go)
	{
		// Sends protocol 38002 with no body. The panel stays open until the proxy's handler hides
		// it on success.
		ProtocolManager.Send(38002, null);
	}

	private void _OnClickRenewal(GameObject go)
	{
		if (Application.isWebPlayer == true)
		{
			// In the web player only, this asks the hosting page's linkApp function to open an
			// external page; other builds ignore the click.
			Application.ExternalCall("linkApp", "http://pay.qq.com/qzone/index.shtml?aid=gameYOUR_APP_ID.op");
		}
	}

	private void _OnClickYearNoble(GameObject go)
	{
		if (Application.isWebPlayer == true)
		{
			// Same as renewal, but with a different page address.
			Application.ExternalCall("linkApp", "http://pay.qq.com/qzone/index.shtml?aid=gameYOUR_APP_ID.yop&paytime=year");
		}
	}

	protected override void _Dispose()
	{
		Pool.GetComponent<UIEventListener>(_btnMoreNobleRights).onClick -= _OnClickMoreNobleRights;
		Pool.GetComponent<UIEventListener>(_btnGetGift).onClick -= _OnClickGetGift;
		Pool.GetComponent<UIEventListener>(_btnClose).onClick -= _OnClickBtnClose;
		Pool.GetComponent<UIEventListener>(_btnRenewal).onClick -= _OnClickRenewal;
		Pool.GetComponent<UIEventListener>(_btnBecomeYearNoble).onClick -= _OnClickYearNoble;
		// Also sends CHECK_BACK_TO_TOWN every time the panel is disposed.
		Facade.Instance.SendNotification("CHECK_BACK_TO_TOWN");
	}
}
