/*
 * Confirmation panel for buying PVP challenges. Each time it opens it fills the notice from the
 * localized "PVP_buy_challenge_time_notice" text with two fixed arguments. Close sends
 * HIDE_PVP_NOTICE_PANEL; Ensure sends PVP_TIME_RECHARGE and does not hide the panel itself. Button
 * handlers are hooked in _Init and unhooked in _Dispose.
 */
using UnityEngine;
using PureMVC.Patterns;
using PureMVC.Interfaces;
using Basic.Managers;
using Basic;

public class PVPNoticePanel : Panel
{
	private Layout_PVPNoticePanel _mLayout;
	private Layout_PVPNoticePanel _layout
	{
		get
		{
			if (_mLayout == null)
			{
				_mLayout = this.GetComponent<Layout_PVPNoticePanel>();
			}
			return _mLayout;
		}
	}

	public UIImageButton btnClose
	{
		get
		{
			return _layout.btnClose;
		}
	}
	public UIImageButton btnEnsure
	{
		get
		{
			return _layout.btnEnsure;
		}
	}
	public UILabel txtNotice
	{
		get
		{
			return _layout.txtNotice;
		}
	}

	protected override void  _Init ()
	{
		Pool.GetComponent<UIEventListener>(btnClose).onClick += _OnBtnCloseClick;
		Pool.GetComponent<UIEventListener>(btnEnsure).onClick += _OnBtnEnsureClick;
	}
	protected override void _Dispose ()
	{
		Pool.GetComponent<UIEventListener>(btnClose).onClick -= _OnBtnCloseClick;
		Pool.GetComponent<UIEventListener>(btnEnsure).onClick -= _OnBtnEnsureClick;
	}

	/// <summary>
	/// The text is set on every open, not once in _Init, so it is rebuilt each time the panel is
	/// shown.
	/// </summary>
	protected override void _Opened ()
	{
		base._Opened ();
		txtNotice.text = OTManager.Get ("PVP_buy_challenge_time_notice","100","5");
	}

	void _OnBtnCloseClick(GameObject go)
	{
		Facade.Instance.SendNotification ("HIDE_PVP_NOTICE_PANEL");
	}
	void _OnBtnEnsureClick(GameObject go)
	{
		Facade.Instance.SendNotification ("PVP_TIME_RECHARGE");
	}
}
