/*
 * Login panel with two buttons whose clicks are forwarded to callbacks set by RegisterActions.
 * _Init finds the buttons by child name and subscribes to them, _Dispose unsubscribes, and Close
 * destroys the object.
 */
using System;
using UnityEngine;

public class KongregateLoginPanel : Panel {

	#region ----- Method -----
	private UIButton _btnSignIn;
	private UIButton _btnRegister;
	
	private Action signIn;
	private Action register;
	
	private void _InitReference()
	{
		_btnSignIn = UIUtil.GetChildByName<UIButton>(gameObject, "btnSignIn", true);
		_btnRegister = UIUtil.GetChildByName<UIButton>(gameObject, "btnRegister", true);
	}

	private void _InitListenner()
	{
		Pool.GetComponent<UIEventListener>(_btnSignIn).onClick += _OnClickBtnSignIn;
		Pool.GetComponent<UIEventListener>(_btnRegister).onClick += _OnClickBtnRegister;
	}
	
	protected override void _Init ()
	{
		_InitReference();
		_InitListenner();
	}

	private void _OnClickBtnSignIn (GameObject go)
	{
		Debug.Log("_OnClickBtnSignIn ===== "+(signIn==null));
		if (signIn != null)
		{
			signIn();
		}
	}
	
	private void _OnClickBtnRegister(GameObject go)
	{
		Debug.Log("_OnClickBtnRegister ===== "+(register==null));
		if (register != null)
		{
			register();
		}
	}
	
	/// <summary>
	/// Replaces both callbacks at once. An omitted callback becomes null, and its button then only
	/// logs when clicked.
	/// </summary>
	public void RegisterActions(Action actionSignIn = null, Action actionRegister = null)
	{
		signIn = actionSignIn;
		register = actionRegister;
	}
	
	#endregion
	protected override void _Dispose ()
	{
		Pool.GetComponent<UIEventListener>(_btnSignIn).onClick -= _OnClickBtnSignIn;
		Pool.GetComponent<UIEventListener>(_btnRegister).onClick -= _OnClickBtnRegister;
	}

	public void Close()
	{
		Destroy(gameObject);
	}

}
