/*
 * Holds the Inspector references the chat screen reads: message list container, input field with
 * its labels and collider, world, guild and private buttons, send and close buttons, and the
 * scroll view. It also holds offsets and positions for layout. It declares no methods; tipsSpace
 * defaults to 20 unless the Inspector overrides it.
 */
using UnityEngine;

public class Layout_ChatPanel : Layout_Panel {
	
	public AsynPhalanx ph;
	public UIInput uiInput;
	public UISprite Bg;
	public UISprite inputbg;
	public UISprite spCloseBg;
	public UIButton send;
	public UIButton btnWorld;
	public UIButton btnGuild;
    public UIButton btnPrivate;
	public UIButton close;
	public UILabel inputlable;
    //显示输入内容
    public UILabel inputChat;
	public UILabel Num;
    public UILabel textPrivateChatTarget;
	public GameObject objInput;
	public GameObject show;
	public GameObject buyshow;
	public GameObject obgMovePanel;
    public GameObject objHasNewPirvateChat;
	public UIScrollView scroll;
	
	public Vector3 vec3MoveOffset;
	
	public BoxCollider inputBoxCollider;
	public float fSpeakOffset;
	public UILabel topHintLabel;
    public Vector3 vec3InputInitPos;
    public Vector3 vec3InputPrivateChatPos;
    public float tipsSpace = 20;

}
