/*
 * Shows the account, email and password returned by a successful bind. OK closes this panel first
 * and then the bind form underneath it.
 */
using PureMVC.Patterns;
using UnityEngine;

public class BindMailSuccessPanel:Panel
{
    public UILabel txtAccount;
    public UILabel txtMail;
    public UILabel txtPsd;
    public UIButton btnOK;

    protected override void _Init()
    {
        Pool.GetComponent<UIEventListener>(btnOK).onClick += _OnClickBtnOK;
    }

    /// <summary>
    /// The argument order is mail, account, psd, matching how SetupMediator passes body[0], body[1]
    /// and body[2].
    /// </summary>
    public void SetContent(string mail,string account,string psd)
    {
        txtMail.text = mail;
        txtAccount.text = account;
        txtPsd.text = psd;
    }

    private void _OnClickBtnOK(GameObject go)
    {
        Facade.Instance.SendNotification(SetupNotes.HIDE_BIND_MAIL_SUCCESS);
        Facade.Instance.SendNotification(SetupNotes.HIDE_BIND_MAIL);
    }

    protected override void _Dispose()
    {
        Pool.GetComponent<UIEventListener>(btnOK).onClick -= _OnClickBtnOK;
    }
}
