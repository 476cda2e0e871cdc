/*
 * Failure panel that exposes a menu button and a data button.
 */
using UnityEngine;
using JaldeLio;
using WoW;
using JaldeLio.Table;
using ClientServerCommon;
public class Layout_CopyDotaFail : Layout_Panel {
	public UIButton btnMenu;
	public UIButton btnData;
}
