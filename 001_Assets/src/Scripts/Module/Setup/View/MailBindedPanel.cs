/*
 * Shows the account id and the email already bound, both read from AccountManager when the panel
 * initialises. OK sends HIDE_BIND_MAIL and the recover button sends BACK_PSD.
 */
using PureMVC.Patterns;
using UnityEngine;

public class MailBindedPanel:Panel
{
    public UILabel txtAccount;
    public UILabel txtMail;
    public UIButton btnBackPsd;
    public UIButton btnOK;

    protected override void _Init()
    {
        Pool.GetComponent<UIEventListener>(btnBackPsd).onClick += _OnClickBtnBackPsd;
        Pool.GetComponent<UIEventListener>(btnOK).onClick += _OnClickBtnOK;
        txtAccount.text = AccountManager.instance.account.userId.ToString();
        // SetupMediator opens this panel only when the account mail is not null or empty.
        txtMail.text = AccountManager.instance.account.mail.ToString();
    }

    private void _OnClickBtnOK(GameObject go)
    {
        Facade.Instance.SendNotification(SetupNotes.HIDE_BIND_MAIL);
    }

    private void _OnClickBtnBackPsd(GameObject go)
    {
        Facade.Instance.SendNotification(SetupNotes.BACK_PSD);
    }

    protected override void _Dispose()
    {
        Pool.GetComponent<UIEventListener>(btnOK).onClick -= _OnClickBtnOK;
        Pool.GetComponent<UIEventListener>(btnBackPsd).onClick -= _OnClickBtnBackPsd;
    }
}
