/*
 * Shows a popup that collects one code string and sends it to the server as either an invitation
 * code or a reward code, depending on the code type passed to Init. Init also sets the title and
 * the placeholder text, so the same prefab can serve both uses. Enter and Close both branch on
 * that stored type: Enter picks the request message and Close picks the hide notification that
 * makes SetupMediator recycle this panel.
 */
using Basic.Managers;
using NetProtocol;
using PureMVC.Patterns;
using UnityEngine;

public class ExchangCodePanel : Panel
{
    private UIInput _Input;
    private UIButton _btnEnter;
    private UIButton _btnClose;
    private UILabel _labTitle;

    /// <summary>
    /// Set by Init. It decides which request Enter sends and which hide notification Close sends.
    /// </summary>
    private Global.CodeType m_CodeType;
    protected override void _PreStart()
    {
        isPopup = true;
        hasMask = true;
    }
    protected override void _Init()
    {
        _Input = UIUtil.GetChildByName<UIInput>(gameObject, "Input");
        _btnEnter = UIUtil.GetChildByName<UIButton>(gameObject, "Enter");
        _btnClose = UIUtil.GetChildByName<UIButton>(gameObject, "Close");
        _labTitle = UIUtil.GetChildByName<UILabel>(gameObject, "LabTitle");

        Pool.GetComponent<UIEventListener>(_btnEnter).onClick += _OnClickEnter;
        Pool.GetComponent<UIEventListener>(_btnClose).onClick += _OnClickClose;
    }

    public void Init(string title,string defaultValue,Global.CodeType codeType)
    {
        _labTitle.text = title;
        _Input.defaultText = defaultValue;
        m_CodeType = codeType;
    }

    private void _OnClickClose(GameObject go)
    {
        switch(m_CodeType)
        {
            case Global.CodeType.Invitation:
                Facade.Instance.SendNotification(SetupNotes.HIDE_INVITATION_CODE);
                break;
            case Global.CodeType.Exchange:
                Facade.Instance.SendNotification(SetupNotes.HIDE_EXCHANGE_CODE);
                break;
        }
    }
    private void _OnClickEnter(GameObject go)
    {
        switch(m_CodeType)
        {
            case Global.CodeType.Invitation:
                // The input is trimmed, so spaces typed around the code are not sent. The panel
                // stays open here; SetupProxy hides it only when the reply carries error code 0.
                ProtocolManager.instance.SendMessage(25000, new InvitationCodeUp { code = _Input.value.Trim()});
                break;
            case Global.CodeType.Exchange:
                ProtocolManager.instance.SendMessage(13106,new SeedRewardCode{rewardCode = _Input.value.Trim()});
                break;
        }
    }
}
