/*
 * Popup that shows two money amounts for one mercenary and lets the player confirm a recall.
 * UpdateContent stores the hero id and fills both labels. Confirm sends RECALL_MERCENARY with that
 * id and then hides the popup. The close button and a click on the mask only hide it.
 */
using UnityEngine;
using PureMVC.Interfaces;
using PureMVC.Patterns;
using NetProtocol;

public class GuildMercenaryIncomePanel : Panel
{
	private UILabel _txtMercenaryMoney;
	private UILabel _txtProtectMoney;

	private UIButton _btnConfirm;
	private UIButton _btnClose;

	private int _heroId;
	
	public GuildMercenaryIncomePanel()
	{
	}
	
	protected override void _PreStart()
	{
		isPopup = true;
		hasMask = true;
	}
	
	protected override void _Init()
	{
		_InitReference();
		_InitListenner();
	}
	
	private void _InitReference()
	{
		_txtMercenaryMoney = UIUtil.GetChildByName<UILabel>(gameObject, "txtMercenaryMoney");
		_txtProtectMoney = UIUtil.GetChildByName<UILabel>(gameObject, "txtProtectMoney");

		_btnConfirm = UIUtil.GetChildByName<UIButton>(gameObject, "confirm");
		_btnClose = UIUtil.GetChildByName<UIButton>(gameObject, "close");
	}
	
	private void _InitListenner()
	{
		// The mask click is routed to the same close handler, so tapping outside the popup
		// dismisses it without a recall.
		Pool.GetComponent<UIEventListener>(_btnConfirm).onClick += _OnClickConfirm;
		Pool.GetComponent<UIEventListener>(_btnClose).onClick += _OnClickClose;
		Pool.GetComponent<UIEventListener>(Mask).onClick += _OnClickClose;
	}
	
	protected override void _Dispose()
	{
		// Removes exactly the three handlers added in _InitListenner, so a disposed panel no
		// longer reacts to these buttons.
		Pool.GetComponent<UIEventListener>(_btnConfirm).onClick -= _OnClickConfirm;
		Pool.GetComponent<UIEventListener>(_btnClose).onClick -= _OnClickClose;
		Pool.GetComponent<UIEventListener>(Mask).onClick -= _OnClickClose;
	}
	
	/// <summary>
	/// Call this before the panel can be confirmed; until then _heroId keeps its default 0 and
	/// confirm would send that.
	/// </summary>
	public void UpdateContent(int heroId, int mercenaryMoney, int protectMoney)
	{
		_heroId = heroId;
		_txtMercenaryMoney.text = mercenaryMoney.ToString();
		_txtProtectMoney.text = protectMoney.ToString();
	}
	
	private void _OnClickConfirm(GameObject go)
	{
		// The recall is sent before the hide, so it carries the id stored by the last
		// UpdateContent call.
		Facade.Instance.SendNotification("RECALL_MERCENARY", _heroId);	
		Facade.Instance.SendNotification("HIDE_MERCENARY_INCOME_PANEL");
	}
	
	private void _OnClickClose(GameObject go)
	{
		Facade.Instance.SendNotification("HIDE_MERCENARY_INCOME_PANEL");
	}
}
