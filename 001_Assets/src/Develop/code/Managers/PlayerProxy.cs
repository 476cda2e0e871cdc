/*
 * Holds player-side network state and routes player protocol traffic. OnRegister subscribes
 * handlers to a local UPDATE_PLAYER event and to several protocol ids between 13102 and 13113, and
 * OnRemove detaches exactly the same set and clears the pending name. Public Send and Motify
 * methods push requests out, and each matching reply handler acts only when errCode is 0, then
 * raises PureMVC notifications, shows hints or calls SDK helpers. The frame list requested by
 * SendGetPlayerIconFrameUp is cached from the 13111 reply before the frame panel is asked to show,
 * so frameList is readable only after that reply. Recharge replies also forward order details over
 * HTTP with MD5-signed fields.
 */
using System;
using NetProtocol;
using Basic.Managers;
using PureMVC.Interfaces;
using Basic.Net.Protocol;
using UnityEngine;
using PureMVC.Patterns;
using JsonFx.Json;
using UnityEngine.iOS;
using Facebook.MiniJSON;



public class PlayerProxy : Proxy {
    /// <summary>
    /// Key under which the proxy is registered; the frame panel and frame items look it up through
    /// Facade.RetrieveProxy(PlayerProxy.NAME).
    /// </summary>
    public static string NAME = typeof(PlayerProxy).Name;

    /// <summary>
    /// Cleared to an empty string when the proxy is removed.
    /// </summary>
    public string playerInputNewName;

    public PlayerProxy() : base(NAME) { }

    /// <summary>
    /// Stays 0 until a successful 13107 reply stores the server's mode.
    /// </summary>
    private byte _serverMode;
    public byte serverMode { get { return _serverMode; } }

    private GetPlayerFrameList _frameList;

    /// <summary>
    /// Dereferences the cached reply, so reading it before the first successful 13111 reply throws
    /// a NullReferenceException.
    /// </summary>
    public int[] frameList { get { return _frameList.frameList; } }

    public override void OnRegister() {
        // The source object and event name must match the RemoveListener call in OnRemove for the
        // handler to be detached.
        EventManager.AddListener<Action>(PlayerManager.instance, "UPDATE_PLAYER", _OnUpdatePlayerDate);
        ProtocolManager.AddListener<PtAction<Motify_Player_Info_Down>>(13102, _OnMotifyPlayerInfoDown);
        ProtocolManager.AddListener<PtAction<Recharge_Order_Down>>(13103, _OnRechargeOrderDown);
        ProtocolManager.AddListener<PtAction<Recharge_Success_Down>>(13104, _OnRechargeSuccess);
        ProtocolManager.AddListener<PtAction<GetServerModeDown>>(13107, _OnGetServerDown);
        ProtocolManager.AddListener<PtAction<GetCumulativeNumberOfRechargeDown>>(13110, _OnCumulativeNumberOfRechargeDown);
        ProtocolManager.AddListener<PtAction<GetPlayerFrameList>>(13111, _OnGetPlayerIconframeInfo);
        // The 13113 reply carries no body, so it uses the non-generic PtAction signature.
        ProtocolManager.AddListener<PtAction>(13113, _OnSetPlayerIconframe);
        ProtocolManager.AddListener<PtAction<GetFrameDown>>(13112, _OnGetPlayerIconframe);
    }

    /// <summary>
    /// Each removal mirrors a registration in OnRegister; any pair left out would keep that handler
    /// attached after the proxy is removed.
    /// </summary>
    public override void OnRemove() {
        EventManager.RemoveListener<Action>(PlayerManager.instance, "UPDATE_PLAYER", _OnUpdatePlayerDate);
        ProtocolManager.RemoveListener<PtAction<Motify_Player_Info_Down>>(13102, _OnMotifyPlayerInfoDown);
        ProtocolManager.RemoveListener<PtAction<Recharge_Order_Down>>(13103, _OnRechargeOrderDown);
        ProtocolManager.RemoveListener<PtAction<Recharge_Success_Down>>(13104, _OnRechargeSuccess);
        ProtocolManager.RemoveListener<PtAction<GetServerModeDown>>(13107, _OnGetServerDown);
        ProtocolManager.RemoveListener<PtAction<GetCumulativeNumberOfRechargeDown>>(13110, _OnCumulativeNumberOfRechargeDown);
        ProtocolManager.RemoveListener<PtAction<GetPlayerFrameList>>(13111, _OnGetPlayerIconframeInfo);
        ProtocolManager.RemoveListener<PtAction>(13113, _OnSetPlayerIconframe);
        ProtocolManager.RemoveListener<PtAction<GetFrameDown>>(13112, _OnGetPlayerIconframe);

        playerInputNewName = string.Empty;
    }

    /// <summary>
    /// Reply to 13112; on success the player panel is told to refresh.
    /// </summary>
    private void _OnGetPlayerIconframe(int errCode, GetFrameDown down = null) {
        Log.Debug("_OnGetPlayerIconframe errCode = " + errCode + "   down = " + down.frameId);
        if (errCode == 0) {
            SendNotification("UPDATE_PLAYER_PANEL");
        }
    }

    /// <summary>
    /// Reply to the set-frame request: on success the frame picker is closed first, then the
    /// success hint is shown.
    /// </summary>
    private void _OnSetPlayerIconframe(int errCode) {
        if (errCode == 0) {
            SendNotification("HIDE_MOTIFY_PLAYERFRAME_PANEL");
            Hint.Show(OTManager.Get("motify_frame_success"));
           
        }
    }

    /// <summary>
    /// Sends 13113; the reply is handled by _OnSetPlayerIconframe.
    /// </summary>
    public void SendSetPlayerFrame(FrameUp id) { 
        ProtocolManager.Send(13113, id);
    }

    /// <summary>
    /// Sends 13111 with no body; _OnGetPlayerIconframeInfo caches the reply and opens the frame
    /// panel.
    /// </summary>
    public void SendGetPlayerIconFrameUp() {
        ProtocolManager.Send(13111, null);
    }

    private void _OnGetPlayerIconframeInfo(int errCode, GetPlayerFrameList down = null) {
        if (errCode == 0) {
            // Cached before the notification because the frame panel reads frameList while it
            // builds its lists.
            _frameList = down;
            SendNotification("SHOW_MOTIFY_PLAYERFRAME_PANEL");
        }
    }

    /// <summary>
    /// On success the SDK parent is cast to its concrete helper type and asked to update the user
    /// segment with an empty string.
    /// </summary>
    private void _OnCumulativeNumberOfRechargeDown(int errCode, GetCumulativeNumberOfRechargeDown down = null) {
        if (errCode == 0) {
            ((LORVARA_FaceBook_AndriodSDKHelper)SDKHelper.instance.sdkParent).AppjoltUpdateUserSegment(string.Empty);
        }
    }

    private void _OnGetServerDown(int errCode, GetServerModeDown down = null) {
        if (errCode == 0) {
            _serverMode = down.serverMode;
            // Modes 0 and 1 select the SANDBOX callback URL constant; any other value, such as 2,
            // selects the regular one.
            if (_serverMode == 0 || _serverMode == 1) {
                SDKHelper.instance.ResetPayCallBackUrl(GameConfig.PAYCALLBACKURLSANDBOX);
            } else {
                SDKHelper.instance.ResetPayCallBackUrl(GameConfig.PAYCALLBACKURL);
            }
        }
    }

    /// <summary>
    /// On success the SDK purchase starts with sn, orderId and exInfo in that order, and the
    /// pending order is then reported over HTTP.
    /// </summary>
    private void _OnRechargeOrderDown(int errCode, Recharge_Order_Down down = null) {
        if (errCode == 0) {

            Debug.Log("-----------------------get recharge order------------------------ exinfo : "+down.exInfo);

            SDKHelper.instance.Buy(new string[] { down.sn.ToString(), down.orderId.ToString(), down.exInfo });

            //lorvara sdk
            string payChannelApplr = payChannel.appleStore.ToString();
            // The channel name sent in the request and used in the signature is the googlePlay
            // value.
            payChannelApplr = payChannel.googlePlay.ToString();

            LORVARAChargeRequest lorvara_charge_request = new LORVARAChargeRequest();
            lorvara_charge_request.gameId = 20;
            lorvara_charge_request.ip = PlayerManager.instance.GetSelfIp();
            lorvara_charge_request.account = AccountManager.instance.mainUserId;
            lorvara_charge_request.orderId = down.orderId.ToString();
            lorvara_charge_request.serverId = AccountManager.instance.gameServer.serverNo.ToString();
            lorvara_charge_request.payChannel = payChannelApplr;
            lorvara_charge_request.payCurrency = down.payCurrency;
            lorvara_charge_request.itemAmount = down.itemAmount;
            lorvara_charge_request.itemName = down.itemName;
            // payAmount arrives as a string; InvariantCulture makes "4.99" parse as 4.99 even on
            // devices whose locale uses a comma decimal separator, and a malformed string throws
            // FormatException.
            lorvara_charge_request.payAmount = double.Parse(down.payAmount, System.Globalization.CultureInfo.InvariantCulture);
            // The digest covers orderId, gameId, sn, account, channel, currency, IP and key
            // concatenated in this order with no separators, so gameId 20 contributes "20";
            // changing any field or the order changes the digest.
            lorvara_charge_request.sign = MD5Util.Encrypt(
                down.orderId.ToString() +
                lorvara_charge_request.gameId +
                down.sn.ToString() +                                    // 充值编码
                AccountManager.instance.mainUserId +
                payChannelApplr +
                down.payCurrency +
                PlayerManager.instance.GetSelfIp() +
                "YOUR_SIGN_KEY");
            HttpHelper.LORVARAHttpRequest<LORVARAChargeRequest>("http://trace.gametrack.example/payPending.action?", lorvara_charge_request);
        }
    }

	private class OrderExInfo{
		public int serverNo;
		public string platForm;
		public string playerId;
		public int productId;
		public string from_client;
	}
    private void _OnRechargeSuccess(int errCode, Recharge_Success_Down down = null) {
        if (errCode == 0) {
           // The reported purchase value is cash minus 0.01, so a cash of 5.00 is reported as
           // 4.99.
           FaceBookAppEvent.Instance.CallAppEventPurchased(down.cash - 0.01f);

           LORVARAFinishChargeRequest lorvara_finish_charge_request = new LORVARAFinishChargeRequest();
           lorvara_finish_charge_request.gameId = 20;
           lorvara_finish_charge_request.orderId = down.orderId.ToString();
           lorvara_finish_charge_request.txnId = down.txnId;
           // The completion digest covers orderId, gameId, txnId and key in that order.
           lorvara_finish_charge_request.sign = MD5Util.Encrypt(
				down.orderId.ToString()+
				lorvara_finish_charge_request.gameId+
				down.txnId+
				"YOUR_SIGN_KEY");
           HttpHelper.LORVARAHttpRequest<LORVARAFinishChargeRequest>("http://trace.gametrack.example/payCompleted.action?", lorvara_finish_charge_request);

           LORVARAChargeItemRequest lorvara_charge_item_request = new LORVARAChargeItemRequest();
           lorvara_charge_item_request.gameId = 20;
           lorvara_charge_item_request.orderId = down.orderId.ToString();
           lorvara_charge_item_request.deliverId = (int)down.deliverId;
           // A null payChannel is sent as an empty string so the field is never null.
           lorvara_charge_item_request.payChannel = down.payChannel == null ? string.Empty : down.payChannel;
           lorvara_charge_item_request.txnId = down.txnId;
           // The delivery digest covers orderId, gameId, deliverId and key in that order.
           lorvara_charge_item_request.sign = MD5Util.Encrypt(
				down.orderId.ToString()+
				lorvara_charge_item_request.gameId+
				down.deliverId+
				"YOUR_SIGN_KEY");
           HttpHelper.LORVARAHttpRequest<LORVARAChargeItemRequest>("http://trace.gametrack.example/payDelivered.action?", lorvara_charge_item_request);

           // The success hint appears only for these two platform ids; the HTTP reports above are
           // sent on every platform.
           if ((int)GameConfig.instance.platformId == 30006 || (int)GameConfig.instance.platformId == 30000) {
               Hint.Show(OTManager.Get("gui_palyer_Recharge_succees"));
           }
        }
    }

    private void _OnMotifyPlayerInfoDown(int errCode, Motify_Player_Info_Down down = null) {
        if(errCode == 0){
            Log.Debug(down.type);
            // Type 0 gets the icon hint and type 1 the name hint; other types show nothing.
            if(down.type == 0)
                Hint.Show(OTManager.Get("motify_icon_success"));
            else if(down.type == 1)
                Hint.Show(OTManager.Get("motify_name_success"));
        }
    }

    /// <summary>
    /// Relays the manager's UPDATE_PLAYER event as the UPDATE_PLAYER_PANEL notification.
    /// </summary>
    private void _OnUpdatePlayerDate() {
        SendNotification("UPDATE_PLAYER_PANEL");
    }

    /// <summary>
    /// Sends 13102; the reply is handled by _OnMotifyPlayerInfoDown.
    /// </summary>
    public void MotifyPlayerInfo(Motify_Player_Info_Up up) {
        ProtocolManager.Send(13102, up);
    }
}
