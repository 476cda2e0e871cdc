using UnityEngine;

public class Layout_SocialFriendsItem : MonoBehaviour
{
    public UIButton btnSend;//发送按钮

    public UILabel txtSend;//发送文字

    public UIButton btnRequest;//请求按钮

    public UILabel txtRequest;//请求文字

    public UIButton btnReceiveAndSend;//请求和发送按钮

    public UIButton btnReceive;//请求状态下显示的接受按钮

    public UISprite icon;//头像图片

    public UILabel txtCloser;//距离过期剩余时间 默认为1小时，加载变为1分钟

    /// <summary>
    /// This field hides the inherited Object.name. Through this type, name means the label, not the
    /// object name.
    /// </summary>
    public UILabel name;//名字
}
