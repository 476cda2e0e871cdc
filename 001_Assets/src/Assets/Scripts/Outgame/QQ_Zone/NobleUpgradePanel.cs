/*
 * Shows the extra gifts tied to a player level, read from the proxy's upgrade table. The gifts are
 * locked unless the account's yellow VIP level is above 0, and the button sprites are set to
 * match. Both the close and get buttons play the click sound and hand the panel object back to the
 * pool; the get button sends no request.
 */
using PureMVC.Patterns;
using UnityEngine;

public class NobleUpgradePanel : Panel
{
	/// <summary>
	/// 道具
	/// </summary>
	private Phalanx _phxExtGift;
	
	private UIButton _btnClose;
	private UIButton _btnGetGift;
	private UIButton _btnBecomeNoble;
	private UILabel _txtLv;
	
	/// <summary>
	/// Public, and retrieved from the facade on every access.
	/// </summary>
	public QQZoneProxy proxy { get {return Facade.Instance.RetrieveProxy(QQZoneProxy.NAME) as QQZoneProxy;} }
	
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
		_phxExtGift = UIUtil.GetChildByName<Phalanx>(gameObject, "phxExtGiftList", true);
		UIButton[] buttons = gameObject.GetComponentsInChildren<UIButton>(true);
		_btnClose = UIUtil.GetComponentByName<UIButton>(buttons, "btnClose");
		_btnGetGift = UIUtil.GetComponentByName<UIButton>(buttons, "btnGetGift");
		_btnBecomeNoble = UIUtil.GetComponentByName<UIButton>(buttons, "btnBecomeNoble");
		_txtLv = UIUtil.GetChildByName<UILabel>(gameObject, "txtLv", true);
	}
	
	private void _InitListener()
	{
		//添加按钮事件
		Pool.GetComponent<UIEventListener>(_btnClose).onClick += _OnClickMask;
		Pool.GetComponent<UIEventListener>(_btnGetGift).onClick += _OnClickGetGift;
		Pool.GetComponent<UIEventListener>(_btnBecomeNoble).onClick += _OnClickBecomeNoble;
	}

	public void UpdatePlayerLevelUpPanel(int level)
	{
		// Example: level 12 shows "LV.12". The same level keys the gift lookup, which falls back
		// to the first row when no row matches.
		_txtLv.text = "LV." + level;

		bool isLocked = AccountManager.instance.qzoneUserInfo.yellow_vip_level <= 0;
		GoodsSpec[] gArray = proxy.GetYellowVipUpgradeLvGift(level);
		_phxExtGift.Reset(1, gArray.Length, gArray.Length);
		// The loop relies on Reset leaving at least gArray.Length items. Each cell gets the same
		// lock state.
		for (int i = 0; i < gArray.Length; i++)
		{
			GoodsEntity ge = ItemManager.instance.GetGoodsEntity(gArray[i].goodsId);
			Pool.GetComponent<GiftItem>(_phxExtGift.items[i]).UpdateInfo(gArray[i], isLocked);
		}
		if (isLocked == false)
		{
			UIUtil.SetButtonSpriteName(_btnGetGift, "HZ_anniu05");
			UIUtil.SetButtonSpriteName(_btnBecomeNoble, "HZ_anniu03");
		}
		else
		{
			UIUtil.SetButtonSpriteName(_btnGetGift, "HZ_anniu07");
			UIUtil.SetButtonSpriteName(_btnBecomeNoble, "HZ_anniu01");
		}
	}

	private void _OnClickGetGift(GameObject go)
	{
		Audio.PlayClickOk();
		// Returns the panel to the pool instead of destroying it, the same as the close button
		// does.
		Pool.Recycle(gameObject);
	}

	private void _OnClickBecomeNoble(GameObject go)
	{
		Audio.PlayClickOk();
		if (Application.isWebPlayer == true)
		{
			Application.ExternalCall("linkApp", "http://pay.qq.com/qzone/index.shtml?aid=gameYOUR_APP_ID.op");
		}
	}

	protected override void _Dispose()
	{
		Pool.GetComponent<UIEventListener>(_btnClose).onClick -= _OnClickMask;
		Pool.GetComponent<UIEventListener>(_btnGetGift).onClick -= _OnClickGetGift;
		Pool.GetComponent<UIEventListener>(_btnBecomeNoble).onClick -= _OnClickBecomeNoble;
	}

	/// <summary>
	/// Handles the close button by recycling the panel through the pool.
	/// </summary>
	private void _OnClickMask(GameObject go)
	{
		Audio.PlayClickOk();
		Pool.Recycle(gameObject);
	}
}
