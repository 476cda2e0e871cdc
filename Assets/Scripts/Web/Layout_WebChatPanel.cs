/*
 * Serialized references for the web chat panel: a PhalanxTeam list in a scroll view, the input
 * with its labels, background and collider, the send, world, guild and plus/minus buttons, and a
 * private-chat marker. It has no methods.
 */
using UnityEngine;

public class Layout_WebChatPanel : MonoBehaviour
{
    public PhalanxTeam ph;
    public UIScrollView scroll;
    public UIInput uiInput;
    public UISprite inputbg;
    public UIButton send;
    public UIButton world;
    public UIButton guild;
    public UIButton btnPlus;
    public UIButton btnDecrease;
    public UILabel inputlable;
    public UILabel inputChat;
    public UISprite imgChatBg;
    public GameObject objChatBox;
    public GameObject objChatSlide;
    public Vector3 vec3MoveOffset;
    public BoxCollider inputBoxCollider;
    public float fSpeakOffset;
    public GameObject objHasPrivateChat;
}
