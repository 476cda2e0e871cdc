/*
 * Shows the novice gift list for the account's yellow VIP level. Every entry is locked when the
 * level is 0 or below, and the button sprites and subtitle key are chosen to match. For VIP
 * accounts the get button sends protocol 38002, and the proxy's reply hides this panel; for other
 * accounts it simply closes the panel. _Dispose unhooks the buttons and sends CHECK_BACK_TO_TOWN.
 */
using PureMVC.Patterns;
using UnityEngine;
using Basic.Managers;

public class NobleNoviceGiftPanel : Panel
{
	private UILabel _txtSubTitle;
	private UILabel _txtGetGift;
	private UILabel _txtBecomeNoble;

	private UIButton _btnGetGift;
	private UIButton _btnBecomeNoble;
	private UIButton _btnClose;

	private Phalanx _phxGiftList;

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
		_txtSubTitle = UIUtil.GetChildByName<UILabel>(gameObject, "txtSubTitle");
		// Buttons are gathered once, inactive ones included, and then picked out by name.
		UIButton[] uiButtons = GetComponentsInChildren<UIButton>(true);
		_btnGetGift = UIUtil.GetComponentByName<UIButton>(uiButtons, "btnGetGift");
		_btnBecomeNoble = UIUtil.GetComponentByName<UIButton>(uiButtons, "btnBecomeNoble");
		_btnClose = UIUtil.GetComponentByName<UIButton>(uiButtons, "btnClose");
		_phxGiftList = UIUtil.GetChildByName<Phalanx>(gameObject, "phxGiftList");
	}

	private void _InitListener()
	{
		Pool.GetComponent<UIEventListener>(_btnClose).onClick += _OnClickBtnClose;
		Pool.GetComponent<UIEventListener>(_btnGetGift).onClick += _OnClickGetGift;
		Pool.GetComponent<UIEventListener>(_btnBecomeNoble).onClick += _OnClickBecomeNoble;
	}

	public void UpdateInfo()
	{
		int vipLevel = AccountManager.instance.qzoneUserInfo.yellow_vip_level;
		bool isLocked = (vipLevel <= 0);
		bool isGotGift = (AccountManager.instance.qzoneUserInfo.have_gotton_gift == 1);
		if (vipLevel > 0)
		{
			_txtSubTitle.text = OTManager.Get("be_yellow_vip_gift");
			UIUtil.SetButtonSpriteName(_btnGetGift, "HZ_anniu05");
			UIUtil.SetButtonSpriteName(_btnBecomeNoble, "HZ_anniu03");
		}
		else
		{
			//非黄钻用户不能领取
			UIUtil.SetButtonSpriteName(_btnGetGift, "HZ_anniu07");
			UIUtil.SetButtonSpriteName(_btnBecomeNoble, "HZ_anniu01");
			_txtSubTitle.text = OTManager.Get("to_be_yellow_vip_gift");
		}
		// Looks up the novice list by the current level, with the proxy's first-row fallback. The
		// loop relies on Reset leaving at least gArray.Length items.
		GoodsSpec[] gArray = _proxy.GetNoviceExtGift(vipLevel);
		_phxGiftList.Reset(1, gArray.Length, gArray.Length);
		for (int i = 0; i < gArray.Length; i++)
		{
			Pool.GetComponent<GiftItem>(_phxGiftList.items[i]).UpdateInfo(gArray[i], isLocked);
		}
	}

	private void _OnClickBtnClose(GameObject go)
	{
		Facade.Instance.SendNotification("HIDE_NOVICE_GIFT_PANEL");
		Audio.PlayClickClose();
	}

	/// <summary>
	/// The level is read again at click time, so a change since UpdateInfo is taken into account. A
	/// level of 0 or below only hides the panel and sends no request.
	/// </summary>
	private void _OnClickGetGift(GameObject go)
	{
		int vipLevel = AccountManager.instance.qzoneUserInfo.yellow_vip_level;
		if (vipLevel > 0)
		{
			ProtocolManager.Send(38002, null);
		}
		else
		{
			Facade.Instance.SendNotification("HIDE_NOVICE_GIFT_PANEL");
		}
	}

	private void _OnClickBecomeNoble(GameObject go)
	{
		if (Application.isWebPlayer == true)
		{
			// In the web player only, this calls the hosting page's linkApp function; other builds
			// do nothing.
			Application.ExternalCall("linkApp", "http://pay.qq.com/qzone/index.shtml?aid=gameYOUR_APP_ID.op");
		}
	}

	protected override void _Dispose()
	{
		Pool.GetComponent<UIEventListener>(_btnClose).onClick -= _OnClickBtnClose;
		Pool.GetComponent<UIEventListener>(_btnGetGift).onClick -= _OnClickGetGift;
		Pool.GetComponent<UIEventListener>(_btnBecomeNoble).onClick -= _OnClickBecomeNoble;
		Facade.Instance.SendNotification("CHECK_BACK_TO_TOWN");
	}
}
