/*
 * Account-entry panel. _Init sends HttpHelper request 4008 with "log_player_action" and subscribes
 * the OK button, and _Dispose sends 4009 and unsubscribes it. OK copies txtAccount.value into
 * GameConfig.PLATFORMACCOUNT, runs the RegistOnClose callback and recycles the panel into the
 * Pool.
 */
using System;
using UnityEngine;

public class LoginPanel : Panel {
	
	#region ----- Reference -----
	private Layout_LoginPanel _mLayout;
	private Action _onClose;
	
	private Layout_LoginPanel _layout
	{
		get
		{
			if (_mLayout == null)
			{
				_mLayout = GetComponent<Layout_LoginPanel>();
			}
			return _mLayout;
		}
	}
	
	public UIInput txtAccount
	{
		get
		{
			return _layout.txtAccount;
		}
	}
	public UIButton btnOK
	{
		get
		{
			return _layout.btnOK;
		}
	}
	
	public UIWidget[] widgets
	{
		get
		{
			return _layout.widgets;
		}
	}
	#endregion
	
	#region ----- Method -----
	protected override void _Init()
	{
        HttpHelper.HttpRequest(4008, "log_player_action");
		Pool.GetComponent<UIEventListener>(btnOK).onClick += _OnClickBtnOK;
	}
	
	public void RegistOnClose(Action onClose)
	{
		_onClose = onClose;
	}

	#endregion
	
	#region ----- Life Circle -----
	
	
	protected override void _Dispose ()
	{
        HttpHelper.HttpRequest(4009, "log_player_action");
		Pool.GetComponent<UIEventListener>(btnOK).onClick -= _OnClickBtnOK;
	}
	#endregion
	
	#region ----- Callback -----
	/// <summary>
	/// The callback is cleared after it runs, so it fires only once per registration.
	/// </summary>
	private void _OnClickBtnOK(GameObject go)
	{
        GameConfig.PLATFORMACCOUNT = txtAccount.value;
		if (_onClose != null)
		{
			_onClose();
			_onClose = null;
		}
		Pool.Recycle(gameObject);
	}
	#endregion
}
