/*
 * Integrates with the Kongregate web portal. It runs JavaScript in the page through
 * Application.ExternalEval, and the page answers by SendMessage to methods on this GameObject,
 * looked up by name. Login starts when Init asks the page to call InitCallback with
 * "id|name|token". A guest is then polled every half second until the page reports a real user;
 * the user data is fetched and login success is reported. A purchase keeps its JSON in payInfo and
 * opens Kongregate's purchase dialog. On success it lists the user's items, picks one and posts it
 * with the auth token to the game's pay callback URL.
 */
using UnityEngine;
using System.Collections;
using LitJson;
using System.Collections.Generic;

public class LORVARA_Kongregate_WebSDKHelper : SDKParent
{
    /// <summary>
    /// This is set only once _userData is filled in, and GetWebUserInfo returns null until then.
    /// </summary>
    private bool _isKongregateApiInited=false;
    SDKHelper.UserData _userData = new SDKHelper.UserData();
    /// <summary>
    /// Holds the JSON of the pending purchase. Non-null means a purchase is in flight; it is
    /// cleared after the server post or a failed PayCallBack.
    /// </summary>
    private string payInfo=null;

    KongregateLoginPanel _kongregateLoginPanel;
    /// <summary>
    /// Starts true, and LoopCheckIsGuest keeps running while it stays true.
    /// </summary>
    private bool _isGuest = true;
    private bool _KggHasSignedIn;
    /// <summary>
    /// Stops a new isGuest query from being sent while one still waits for its IsGuest reply.
    /// </summary>
    private bool _beInChecking;

    public LORVARA_Kongregate_WebSDKHelper()
    {

    }

    public override void _InitPlatform()
    {
        Init();
    }

    IEnumerator LoopCheckIsGuest()
    {
        while (_isGuest)
        {
            if (!_beInChecking)
            {
                CheckIsGuest();
            }
            // The loop ends on the first tick after IsGuest has set _isGuest to false.
            yield return new WaitForSeconds(0.5f);
        }
    }

    public void CheckIsGuest()
    {
        _beInChecking = true;
        // The reply arrives later, through SendMessage to IsGuest on the GameObject with this
        // name.
        Application.ExternalEval("var isGuest = kongregate.services.isGuest();" +
                                        "kongregateUnitySupport.getUnityObject().SendMessage('" + gameObject.name + "', 'IsGuest', isGuest.toString());");
    }

    public void IsGuest(string isGuest)
    {
        // Any reply other than the exact text "false" counts as a guest.
        if (isGuest.Equals("false"))
        {
            _isGuest = false;
            GetUserData();
        }
        else
        {
            _isGuest = true;
        }
        _beInChecking = false;
    }

    public void ShowRegistrationBox()
    {
        Application.ExternalEval("kongregate.services.showRegistrationBox();");
    }

    public void ShowSignInBox()
    {
        // A signed-in user skips the dialog and fetches the user data, which ends in login
        // success.
        if (!_isGuest)
        {
            GetUserData();
        }
        else
        {
            Application.ExternalEval("kongregate.services.showSignInBox();");
        }
    }

    void Init()
    {
        // If the page has no kongregateUnitySupport, InitCallback never fires and no guest polling
        // starts.
        Application.ExternalEval("if(typeof(kongregateUnitySupport) != 'undefined'){" +
                                 "     kongregateUnitySupport.initAPI('" + gameObject.name + "', 'InitCallback');" +
                                 "}");
    }

    public void InitCallback(string userInfoString)
    {
        // Expects three '|'-separated parts, e.g. "123|player|abc" gives id 123, name player,
        // token abc. Fewer parts throw IndexOutOfRangeException.
        string[] user = userInfoString.Split('|');
        _userData.id = user[0];
        _userData.name = user[1];
        _userData.token = user[2];
        // A name other than "Guest" only sets flags; login success is reported later by
        // ShowLoginView.
        if (!_userData.name.Equals("Guest"))
        {
            _isGuest = false;
            _KggHasSignedIn = true;
        }
        else
        {
            StartCoroutine(LoopCheckIsGuest());
        }
    }

    private void GetUserData()
    {
        Application.ExternalEval( "var user_id = kongregate.services.getUserId();" +
                                   "var username = kongregate.services.getUsername();" +
                                   "var token = kongregate.services.getGameAuthToken();" +
                                   "var content = user_id + '|' + username + '|' + token;" +
                                   "kongregateUnitySupport.getUnityObject().SendMessage('" + gameObject.name + "', 'GetUserDataCallback', content);");
    }

    public void GetUserDataCallback(string content)
    {
        string[] user = content.Split('|');
        _userData.id = user[0];
        _userData.name = user[1];
        _userData.token = user[2];

        // Set before _OnMessage so that listeners calling GetWebUserInfo get the data and not
        // null.
        _isKongregateApiInited = true;

        _LoadStatisticInit();

        if (_kongregateLoginPanel != null)
        {
            _kongregateLoginPanel.Close();
        }

        _OnMessage(MSG_LOGIN_SUCCESS);
    }

    #region LoadStatistic
    public static void _LoadStatistic(string key, string value)
    {
        // The key is quoted, but the value goes in as a raw JavaScript expression, so callers pass
        // numeric text.
        Application.ExternalEval(@"kongregate.stats.submit(""" + key + @""", " + value + @"); ");
    }

    void _LoadStatisticInit()
    {
        _LoadStatistic("initialized", "1");
    }

    public static void LoadStatisticLevel(int level)
    {
        _LoadStatistic("level", level.ToString());
    }

    public static void LoadStatisticPower(int power)
    {
        _LoadStatistic("power", power.ToString());
    }

    public static void LoadStatisticPVPRank(int pvpRank)
    {
        _LoadStatistic("rank", pvpRank.ToString());
    }
    #endregion

    public override void ShowLoginView()
    {
        // If InitCallback has not yet marked the user as signed in, the sign-in panel is shown
        // instead. The panel is created once, and later calls do nothing while it exists.
        if (_KggHasSignedIn)
        {
            _isKongregateApiInited = true;
            _LoadStatisticInit();
            _OnMessage(SDKParent.MSG_LOGIN_SUCCESS);
        }
        else if (_kongregateLoginPanel == null)
        {
            _kongregateLoginPanel = Pool.GetUI<KongregateLoginPanel>("GUI_LoginKongregatePanel");
            _kongregateLoginPanel.RegisterActions(ShowSignInBox, ShowRegistrationBox);
        }
    }

    public void addSignInListener()
    {
        // Later page logins are routed to InitCallback, which sets _isGuest to false and so also
        // ends any guest polling.
        Application.ExternalEval("kongregate.services.addEventListener('login', function(){" +
            "var services = kongregate.services;" +
            "var params=[services.getUserId(), services.getUsername(), services.getGameAuthToken()].join('|');" +
            "kongregateUnitySupport.getUnityObject().SendMessage('" + gameObject.name + "', 'InitCallback' , params) ;" +
            "});");
    }

    public override SDKHelper.UserData GetWebUserInfo()
    {
        if (_isKongregateApiInited)
        {
            return _userData;
        }
        else
        {
            return null;
        }
    }

    public override void Buy(params string[] info)
    {
        // Only one purchase runs at a time. While payInfo is set, another Buy re-runs
        // CheckRecharge instead of opening a new dialog.
        if (payInfo == null)
        {
            // info[2] must be JSON with an integer productId, and also a price, which _PayHttpPost
            // reads later.
            payInfo = info[2];

            JsonData data = JsonMapper.ToObject(payInfo);
            int productId = (int)data["productId"];

            Application.ExternalEval("kongregate.mtx.purchaseItems([\"" + productId + "\"], " +
            "function(result){" +
                "var success = result.success;" +
                "var unity = kongregateUnitySupport.getUnityObject();" +
                "unity.SendMessage('" + gameObject.name + "', 'PayCallBack', success.toString());" +
            "});");
        }
        else
        {
            CheckRecharge();
        }
    }

    public void PayCallBack(string result)
    {
        // Replies with no pending purchase are ignored. Anything other than "true" clears payInfo
        // so that Buy can start over.
        if (payInfo != null)
        {
            if (result.Equals("true"))
            {
                CheckRecharge();
            }
            else
            {
                payInfo = null;
            }
        }
    }

    public void Alert(string content)
    {
        // Backslashes are escaped first so that the backslashes added by the later replacements
        // are not doubled. Quotes and line breaks then cannot end the JavaScript string.
        string escaped = (content ?? string.Empty).Replace("\\", "\\\\").Replace("'", "\\'").Replace("\r", "\\r").Replace("\n", "\\n");
        Application.ExternalEval("alert('" + escaped + "');");
    }

    /*
     * 收到这个消息，就证明玩家已经正常充值了。
    （此时应该去服务器上去检查余额，因为有时消息会发生在余额还没有更新之前，如果玩家没有收到正常的道具，就应该要他们在一段时间后自动刷新）
     * 除非扣除了玩家的余额且玩家没有收到资源（在后台生效），否则不要在这个API调用后尝试自行把成功购买的道具双倍化
    （比如客户端是这样：玩家充值500元得到A道具，客户端收到结果后再调一次充值接口充值100元得到A道具）
     */
    public void CheckRecharge()
    {
        Debug.Log("CheckRecharge ==============>>   ");
        // Each item comes back as "id=..&identifier=..&remaining_uses=..|". If the request fails,
        // no reply comes and payInfo stays set.
        Application.ExternalEval("kongregate.mtx.requestUserItemList(null, function(result){" + 
        @"    if(result.success){
                var items = '';
                for( var i = 0; i < result.data.length; i++ ){
                    items = items + 'id=' + result.data[i].id + '&identifier=' + result.data[i].identifier + '&remaining_uses=' + result.data[i].remaining_uses + '|';
                }
               var unity = kongregateUnitySupport.getUnityObject();
               unity.SendMessage('" + gameObject.name + "', 'parseItems', items);" +
        "   }});");
    }

    public void parseItems(string itemString)
    {
        List<PurchaseItem> itemList = new List<PurchaseItem>();
        // Empty segments, such as the one after the trailing '|', are skipped.
        string[] itemStrList = itemString.Split('|');
        for (int i = 0;i < itemStrList.Length; i++)
        {
            if (!string.IsNullOrEmpty(itemStrList[i]))
            {
                string[] itemInfoList = itemStrList[i].Split('&');
                // Items whose remaining_uses is the text "null" are dropped.
                if (!itemInfoList[2].Split('=')[1].Equals("null"))
                    itemList.Add(new PurchaseItem(itemInfoList[0].Split('=')[1], itemInfoList[1].Split('=')[1], itemInfoList[2].Split('=')[1]));
            }
        }

        // A single candidate is posted directly. With several, the largest numeric id wins, e.g.
        // ids 12, 40 and 7 pick 40. With none, nothing is posted and payInfo stays set.
        if (itemList.Count == 1)
        {
            Log("itemInfo = " + itemList[0].id + " " + itemList[0].identifier + " " + itemList[0].remaining_uses);
            StartCoroutine(_PayHttpPost(itemList[0].id));
        }
        else if (itemList.Count > 1)
        {
            int idMax = 0;
            int index = -1;
            for (int i = 0; i < itemList.Count; i++)
            {
                // A non-numeric id throws FormatException here, and ids of 0 or below are never
                // picked because idMax starts at 0.
                int id = int.Parse(itemList[i].id);
                if (id > idMax)
                {
                    idMax = id;
                    index = i;
                }
            }
            if (index != -1)
            {
                Log("itemInfo = " + itemList[index].id + " " + itemList[index].identifier + " " + itemList[index].remaining_uses);
                StartCoroutine(_PayHttpPost(itemList[index].id));
            }
        }
    }

    IEnumerator _PayHttpPost(string id)
    {
        // payInfo must still be set here; it is cleared only after the request below has started.
        JsonData item = JsonMapper.ToObject(payInfo);
        int price = (int)item["price"];

        WWWForm form = new WWWForm();
        
         /*必要, 平台为了给服务器发货，必须将服务器验证用户是否登录的token传过来
         * 这个token是服务器向平台验证登录信息，平台返回一个正常的token
         * 服务器保存一段时间，只要客户端登录游戏，就一定要带上token
         */
        
        /*必要, 平台为了保证token不被伪造，所以需要传玩家id过来
         * 服务器接收到查询成功的信息后，应该再验证一次是不是玩家本人充的钱
         * 
         * 服务器向平台查询本次购买信息的uid是否与玩家正常登录时拿到的uid一致
         */
        
        /*必要，购买的物品id （用http方式向平台查询本次购买信息的is是否与客户端显示的id一致）*/
        /*玩家充值的RMB*/
        
        form.AddField("game_auth_token", _userData.token);
        form.AddField("user_id", _userData.id);
        form.AddField("id", id);
        form.AddField("ext_info", payInfo);
        form.AddField("money", price.ToString());
        
        // Posts the token, user id, item id, pay JSON and price. The reply is awaited but never
        // checked.
        WWW HttpPost = new WWW(GameConfig.PAYCALLBACKURL, form);
        payInfo = null;

        yield return HttpPost;

    }

    public override void LoginOut()
    {

    }

    public void Log(string text)
    {
        Debug.Log("Log ===============>> " + text);
    }

    public static void InviteFriend()
    {
        Debug.Log("invite friends !!!");
        Application.ExternalEval("kongregate.services.showInvitationBox({" +
            "   content: \"Come try out this awesome game!\"," +
            "   filter: \"not_played\"," +
            "   kv_params: { kv_doug: \"Top doug!\" }" +
            "});"
        );
    }
}

/// <summary>
/// Holds one item entry as the raw strings the page sent.
/// </summary>
public class PurchaseItem
{
    public string id;
    public string identifier;
    public string remaining_uses;

    public PurchaseItem(string id, string identifier, string remaining_uses)
    {
        this.id = id;
        this.identifier = identifier;
        this.remaining_uses = remaining_uses;
    }
}
