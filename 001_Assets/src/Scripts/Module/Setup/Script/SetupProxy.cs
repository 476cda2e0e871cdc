/*
 * Handles the network side of the settings module. On register it listens for replies to the
 * bind-mail, password-recovery, invitation-code, reward-code and language requests, and on remove
 * it detaches the same handlers. Its send methods build request messages. A reply with error code
 * 0 updates account or language state and raises notifications that close panels or show results.
 * Bind-mail failures raise BIND_MAIL_ERROR, and other failures cause nothing here.
 * SystemLanguageSettingItem uses canSetLanguage as a lock against overlapping language changes.
 */
using Basic.Managers;
using Basic.Net.Protocol;
using PureMVC.Patterns;
using UnityEngine;

public class SetupProxy : Proxy
{
    public static string NAME = "SetupProxy";
    public bool canSetLanguage = true;

    public SetupProxy()
        : base(NAME)
    {
    }
    #region 注册消息
    public override void OnRegister()
    {
        // Resetting the flag here means every new registration starts unlocked.
        canSetLanguage = true;
        ProtocolManager.AddListener<PtAction>(11001, _OnBackPsdComplete);
        ProtocolManager.AddListener<PtAction<NetProtocol.BindMailDown>>(11000, _OnBindMailComplete);
        ProtocolManager.AddListener<PtAction>(25000,_OnInvitationCodeDown);
        ProtocolManager.AddListener<PtAction>(13106,_OnRewardCodeDown);
        ProtocolManager.AddListener<PtAction<short>>(13116, _OnRecvSetLanguage);
    }

    public void SendSetLanguage(short language)
    {
        // The reply comes back under the same id, 13116, to _OnRecvSetLanguage.
        ProtocolManager.Send(13116, language);
    }
    private void _OnRecvSetLanguage(int errCode,short down)
    {
        if(errCode == 0)
        {
            // The short returned by the server is cast to Language. The language changes only
            // after the server accepts it.
            Basic.Managers.OTManager.instance.ReplaceLanguage((Language)down);
        }
    }
    private void _OnRewardCodeDown(int errCode)
    {
        if(errCode == 0)
        {
            // On a non-zero error code the exchange panel stays open so the player can try again.
            SendNotification(SetupNotes.HIDE_EXCHANGE_CODE);
            Hint.Show(OTManager.Get("setup_exchange_success"));
        }
    }


    private void _OnInvitationCodeDown(int errCode)
    {
        UnityEngine.Debug.Log(errCode);
        if(errCode == 0)
        {
            SendNotification(SetupNotes.HIDE_INVITATION_CODE);
            Hint.Show(OTManager.Get("invitation_code_suc"));
        }
    }

    private void _OnBackPsdComplete(int obj)
    {
        if (obj == 0)
        {
            // This notification name is a literal string, not a SetupNotes constant.
            SendNotification("SHOW_PSD_SEND");
        }
    }

    public override void OnRemove()
    {
        ProtocolManager.RemoveListener<PtAction>(11001, _OnBackPsdComplete);
        ProtocolManager.RemoveListener<PtAction<NetProtocol.BindMailDown>>(11000, _OnBindMailComplete);
        ProtocolManager.RemoveListener<PtAction>(25000, _OnInvitationCodeDown);
        ProtocolManager.RemoveListener<PtAction>(13106, _OnRewardCodeDown);
        ProtocolManager.RemoveListener<PtAction<short>>(13116, _OnRecvSetLanguage);

    }
    #endregion

    private void _OnBindMailComplete(int obj, NetProtocol.BindMailDown down = null)
    {
        if (obj == 0)
        {
            // Replaces the account with a new one that keeps the current UDID and takes userId and
            // mail from the reply. The reply is read only when the code is 0.
            AccountManager.instance.Update( new Account(){udid = AccountManager.instance.UDID,userId = down.userId,mail = down.mail});
            // The array order mail, userId, psd is the order SetupMediator reads body[0..2].
            SendNotification(SetupNotes.SHOW_BIND_MAIL_SUCCESS,new[]{down.mail,down.userId.ToString(),down.psd});
        }
        else
        {
            SendNotification(SetupNotes.BIND_MAIL_ERROR);
        }
    }

    public void BindMail(string mail)
    {
        ProtocolManager.instance.SendMessage(11000, new NetProtocol.BindMailUp
        {
            sn = AccountManager.instance.gameServer.serverNo,
            mail = mail
        });
    }
    public void BackPsd()
    {
        ProtocolManager.instance.SendMessage(11001, new NetProtocol.InGameBackPsdByMailUp
        {
            sn = AccountManager.instance.gameServer.serverNo,
            mail = AccountManager.instance.account.mail,
        });
    }

    public void SendInvitationCode(string invitationCode)
    {
        ProtocolManager.instance.SendMessage(25000,new NetProtocol.InvitationCodeUp(){code = invitationCode});
    }
}
