/*
 * Pause panel with exit and keep-on buttons, and a sound button with its sprite and label.
 */
using UnityEngine;
/// <summary>
/// Layout_PauseControl
/// </summary>
public class Layout_PauseControl : Layout_Panel {
	
	public UIButton m_btnExit;
	public UIButton m_btnKeepOn;
	
	public UIButton m_btnSound;
	public UISprite m_spSound;//喇叭
	public UILabel m_labSound;//文字
}
