/*
 * Shows a panel whose login button switches GameConfig.PLATFORM to web login, runs the close
 * callback set by RegistOnClose and then returns the panel to Pool; the click handler is hooked in
 * _Init and unhooked in _Dispose.
 */
using UnityEngine;

public class WebLoginPanel : Panel
{
	private Layout_WebLoginPanel _mLayout;
	private Layout_WebLoginPanel _layout {
		get {
			if (_mLayout == null) {
				_mLayout = GetComponent<Layout_WebLoginPanel> ();
			}
			return _mLayout;
		}
	}
	private System.Action _OnClose;
	
	public UIButton btnLogin {
		get { return _layout.btnLogin; }
	}

	protected override void _Init ()
	{
		Pool.GetComponent<UIEventListener> (btnLogin).onClick += _OnClickBtnOK;
	}
	
	protected override void _Dispose ()
	{
		Pool.GetComponent<UIEventListener> (btnLogin).onClick -= _OnClickBtnOK;
	}
	
	private void _OnClickBtnOK (GameObject go)
	{

		if (GameConfig.PLATFORM != SDKPlatform.Platform_WebLogin) {

			GameConfig.PLATFORM = SDKPlatform.Platform_WebLogin;
		}
		
		if (_OnClose != null) {
			_OnClose ();
			// Cleared after one call so the callback cannot run again when the pooled panel is
			// reused.
			_OnClose = null;
		}
		
		Pool.Recycle (gameObject);
	}

	public void RegistOnClose (System.Action onClose)
	{
		_OnClose = onClose;
	}
}
