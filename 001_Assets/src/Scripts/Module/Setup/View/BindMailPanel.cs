/*
 * Runs the email binding form. It shows the user id, checks the entered address against a pattern
 * when OK is clicked, and either sends BIND_MAIL with the address or shows a hint. Pressing the
 * input field hides the hint again, and Cancel sends HIDE_BIND_MAIL.
 */
using System.Text.RegularExpressions;
using PureMVC.Patterns;
using UnityEngine;

public class BindMailPanel:Panel
{
    public UIButton btnOK;
    public UIButton btnCancel;
    public UILabel txtAccount;
    public UIInput txtMail;
    public UILabel txtHint;

    protected override void _Init()
    {
        Pool.GetComponent<UIEventListener>(btnOK).onClick += _OnClickBtnOK;
        Pool.GetComponent<UIEventListener>(btnCancel).onClick += _OnClickBtnCancel; 
        txtAccount.text = AccountManager.instance.account.userId.ToString();
        Pool.GetComponent<UIEventListener>(txtMail).onPress += _OnPressInputMail;
    }

    private void _OnPressInputMail(GameObject go, bool state)
    {
        txtHint.enabled = false; 
    }

    private bool _IsMail()
    {
        var regex = new Regex(@"^\w+([-+.']\w+)*@\w+([-.]\w+)*\.\w+([-.]\w+)*$");
        var match = regex.Match(txtMail.value);
        return match.Success;
    }

    private void _OnClickBtnOK(GameObject go)
    {
        if (_IsMail())
        {
            // The mail address is the notification body given to the BIND_MAIL command.
            Facade.Instance.SendNotification(SetupNotes.BIND_MAIL,txtMail.value);
            return;
        }
        txtHint.enabled = true;
    }

    private void _OnClickBtnCancel(GameObject go)
    {
        Facade.Instance.SendNotification(SetupNotes.HIDE_BIND_MAIL);
    }

    protected override void _Dispose()
    {
        Pool.GetComponent<UIEventListener>(txtMail).onPress -= _OnPressInputMail;
        Pool.GetComponent<UIEventListener>(btnOK).onClick -= _OnClickBtnOK;
        Pool.GetComponent<UIEventListener>(btnCancel).onClick -= _OnClickBtnCancel;
    }
}
