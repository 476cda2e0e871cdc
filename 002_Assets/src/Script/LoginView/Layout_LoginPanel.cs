/*
 * Login panel with an account input, an OK button and an array of widgets.
 */
using UnityEngine;
using ClientServerCommon;

public class Layout_LoginPanel : Layout_Panel
{
	public UIInput txtAccount;
	public UIButton btnOK;
	public UIWidget[] widgets;
	
}
