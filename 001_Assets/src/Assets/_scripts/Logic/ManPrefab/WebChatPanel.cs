/*
 * Runs an NGUI chat panel that switches between guild (1), world (2) and private (3) channels, and
 * between a minimized and a maximized view, each with its own PhalanxTeam container and scroll
 * view. The channel, the view mode, the private target and the last-speak time live on ChatProxy
 * from the PureMVC facade, so they outlast this panel. OnEnable attaches the click handlers and,
 * on the first enable only, records the start position, restores the send cooldown and opens world
 * chat. _OnClickSend checks level, target and cooldown before sending, SpeakSpacing ends the
 * cooldown, UpdateNews rebuilds the visible list from the current channel's ChatManager list, and
 * OnDisable detaches the handlers again.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using GameEngine;
using Basic.Managers;
using NetProtocol;
using PureMVC.Patterns;
using System;


/// <summary>
/// 聊天界面逻辑
/// </summary>
public class WebChatPanel : MonoBehaviour
{
    //当前消息的类型 1为军团聊天 2为世界聊天
    private int type = 2;
    Layout_WebChatPanel _mLayout = null;

    /// <summary>
    /// Finds Layout_WebChatPanel on the same GameObject on first access and caches it; the
    /// forwarding properties below read through this, so they need that component on the panel.
    /// </summary>
    Layout_WebChatPanel _layout
    {
        get
        {
            if (_mLayout == null)
            {
                _mLayout = gameObject.GetComponent<Layout_WebChatPanel>();
            }
            return _mLayout;
        }
    }

    /// <summary>
    /// Guards the Return-key send in Update: set when a send fires, cleared by ResetTime after 0.5
    /// seconds, so holding Return sends at most once per half second.
    /// </summary>
    bool doubleClick = false;

    UIButton _btnPrivate;
    GameObject _objPrivateChatTargetMax;
    GameObject _objMax;
    UILabel _txtPrivateChatNameMax;
    GameObject _objMin;
    /// <summary>
    /// Container for the minimized view; the maximized one comes from the layout through _phaMax.
    /// </summary>
    PhalanxTeam _phaMin;
    GameObject _objPrivateChatTargetMin;
    UILabel _txtPrivateChatNameMin;
    UIScrollView _scrollMin;

    public PhalanxTeam _phaMax
    {
        get
        {
            return _layout.ph;
        }
    }

    private UIScrollView _scrollMax
    {
        get { return _layout.scroll; }
    }

    public UIInput uiInput
    {
        get { return _layout.uiInput; }
    }

    public UISprite inputbg
    {
        get { return _layout.inputbg; }
    }

    public UIButton send
    {
        get { return _layout.send; }
    }
    public UIButton world
    {
        get { return _layout.world; }
    }
    public UIButton guild
    {
        get { return _layout.guild; }
    }
    public UIButton btnPlus
    {
        get { return _layout.btnPlus; }
    }
    public UIButton btnDecrease
    {
        get { return _layout.btnDecrease; }
    }

    public UILabel inputlable
    {
        get { return _layout.inputlable; }
    }

    public UILabel inputChat
    {
        get { return _layout.inputChat; }
    }

    public UISprite imgChatBg
    {
        get { return _layout.imgChatBg; }
    }

    public GameObject objChatBox
    {
        get { return _layout.objChatBox; }
    }

    public GameObject objChatSlide
    {
        get { return _layout.objChatSlide; }
    }

    public Vector3 vec3MoveOffset
    {
        get { return _layout.vec3MoveOffset; }
    }

    public BoxCollider inputBoxCollider
    {
        get { return _layout.inputBoxCollider; }
    }

    public float fSpeakOffset
    {
        get { return _layout.fSpeakOffset; }
    }

    //有未读的密聊
    public GameObject objHasPrivateChat
    {
        get { return _layout.objHasPrivateChat; }
    }

    /// <summary>
    /// Minimum seconds between normal sends; SpeakSpacing counts iCooldownTime up to this value.
    /// </summary>
    const int SPEAK_SPACING = 10;

    const int MAX_SEND_NUM = 10;
    const int GUILD_INPUT_WIDTH_OFFSET = 80;
    const int MAX_CHAT_NUM = 30;

    private float _tipTime = 0f;

    /// <summary>
    /// False while a cooldown runs; _OnClickSend shows the cooldown hint instead of sending unless
    /// the text starts with "gm".
    /// </summary>
    private bool _bCanSpeak = true;
    private int _iLastSpeakTime;

    int _tipsDay = 7;
    private int _iInputlableWidth;
    private Vector3 vec3InitPosition;
    private float _fOpenDelayTime;
    /// <summary>
    /// Seconds of the current cooldown that have already passed; a value of SPEAK_SPACING or more
    /// means no waiting is left.
    /// </summary>
    private int iCooldownTime = 10;
    /// <summary>
    /// Becomes true once vec3InitPosition and the original input width have been captured.
    /// </summary>
    bool bResetPosition = false;
    bool _bOpenFinish = false;

    /// <summary>
    /// Makes the setup block in OnEnable run only on the first enable; later enables only reattach
    /// handlers.
    /// </summary>
    bool isInit = true;
    /// <summary>
    /// Index into the tip templates; it starts at -1 so the first _ShowTips shows entry 0.
    /// </summary>
    int index = -1;

    /// <summary>
    /// Both proxies are looked up in the facade on every access rather than cached.
    /// </summary>
    private ChatProxy _proxy
    {
        get { return Facade.Instance.RetrieveProxy(ChatProxy.NAME) as ChatProxy; }
    }

    private PlayerProxy _playerProxy
    {
        get { return Facade.Instance.RetrieveProxy(PlayerProxy.NAME) as PlayerProxy; }
    }
    #region MonoBehaviour

    /// <summary>
    /// Finds the named children once and starts the panel in the minimized view, with the maximize
    /// button shown and the minimize button hidden.
    /// </summary>
    void Awake()
    {
        if (_btnPrivate == null)
        {
            _btnPrivate = UIUtil.GetChildByName<UIButton>(gameObject, "BtnPrivate", true);
        }
        

        #region 获得最大化所有预设对象

        if (_objMax == null)
        {
            _objMax = UIUtil.GetChildByName<Transform>(gameObject, "objMax", true).gameObject;
        }

        if (_objPrivateChatTargetMax == null)
        {
            _objPrivateChatTargetMax = UIUtil.GetChildByName<Transform>(
                    gameObject, "objPrivateChatTargetMax",
                true).gameObject;
        }

        if (_txtPrivateChatNameMax == null)
        {
            _txtPrivateChatNameMax = UIUtil.GetChildByName<UILabel>(gameObject, "txtPrivateChatNameMax", true);
        }
        #endregion

        #region 获得最小化所有预设对象
        if (_objMin == null)
        {
            _objMin = UIUtil.GetChildByName<Transform>(gameObject, "objMin", true).gameObject;
        }

        if (_phaMin == null)
        {
            _phaMin = UIUtil.GetChildByName<PhalanxTeam>(gameObject, "ContainerMin", true);
        }

        if (_objPrivateChatTargetMin == null)
        {
            _objPrivateChatTargetMin = UIUtil.GetChildByName<Transform>(
                    gameObject, "objPrivateChatTargetMin",
                true).gameObject;
        }

        if (_txtPrivateChatNameMin == null)
        {
            _txtPrivateChatNameMin = UIUtil.GetChildByName<UILabel>(gameObject, "txtPrivateChatNameMin", true);
        }

        if (_scrollMin == null)
        {
            _scrollMin = UIUtil.GetChildByName<UIScrollView>(gameObject, "DraggableMin", true);
        }

        //显示最大化按钮
        btnPlus.gameObject.SetActive(true);
        btnDecrease.gameObject.SetActive(false);

        _objMax.SetActive(false);
        _objMin.SetActive(true);
        #endregion
    }

    //退出军团后，密聊布局需要改变
    void OnEnable()
    {
        // When the player leaves the guild, _OnBeRemoved moves the panel back to world chat.
        EventManager.instance.AddEventListener<System.Action>(GuildManager.instance, "GUILD_BE_REMOVED", _OnBeRemoved);

        Pool.GetComponent<UIEventListener>(send).onClick += _OnClickSend;
        Pool.GetComponent<UIEventListener>(world).onClick += _OnClickWorld;
        Pool.GetComponent<UIEventListener>(guild).onClick += _OnClickGuild;

        Pool.GetComponent<UIEventListener>(btnPlus).onClick += _OnClickPlus;
        Pool.GetComponent<UIEventListener>(btnDecrease).onClick += _OnClickDecrease;

        Pool.GetComponent<UIEventListener>(inputChat).onClick += _OnSelect;
        Pool.GetComponent<UIEventListener>(_btnPrivate).onClick += _OnClickPrivate;

        if (isInit)
        {
            if (bResetPosition)
            {
                transform.localPosition = vec3InitPosition;
            }
            else
            {
                // Captured on the first enable only, so a later reset returns to the original
                // placement.
                _iInputlableWidth = inputlable.width;
                vec3InitPosition = transform.localPosition;
                bResetPosition = true;
            }
            _bOpenFinish = false;

            // Empties the maximized container before any channel data fills it.
            _phaMax.Reset(0, 1, 0);

            _ShowChat(_proxy.chatType);

            // Seconds since the proxy's last-speak time, which ResetSpeak stores as
            // GetTimeInterval(0). Example: a send 4 seconds ago gives 4, so iCooldownTime starts
            // at 4 and SpeakSpacing waits 6 more seconds.
            int iInterval = (int)TimeManager.instance.GetTimeInterval(_proxy.iLastSpeakTime);

            if (iInterval < SPEAK_SPACING)
            {
                _bCanSpeak = false;
                iCooldownTime = iInterval;
                // The coroutine runs on Engine.Instance and not on this MonoBehaviour, so it is
                // not stopped when this panel is deactivated.
                Engine.Instance.StartCoroutine(SpeakSpacing());
            }
            else
            {
                _bCanSpeak = true;
            }

            // Once chat data has been fetched, the unread badge follows the proxy; before that it
            // uses the login flag.
            if (GetDataOnce.hadGetData_chat)
            {
                objHasPrivateChat.SetActive(_proxy.hasNewPrivateChat);
            }
            else
            {//提示气泡提示
                objHasPrivateChat.SetActive(GetDataOnce.login_chat);
            }

            _OnClickWorld(null);

            isInit = false;
        }
    }

    private void _OnBeRemoved()
    {
        _OnClickWorld(gameObject);
    }


    /// <summary>
    /// Switches to the maximized view and stores that on the proxy. In private chat the target row
    /// moves to the maximized layout and its label is refreshed, and UpdateNews then refills the
    /// container that is now shown.
    /// </summary>
    void _OnClickPlus(GameObject go)
    {
        _proxy.isWebChatMax = true;
        //最大化按钮 -
        btnPlus.gameObject.SetActive(false);

        //最小化按钮 +
        btnDecrease.gameObject.SetActive(true);

        _objMax.SetActive(true);
        _objMin.SetActive(false);

        if (_proxy.chatType == 3)//密聊
        {
            _objPrivateChatTargetMax.SetActive(true);
            _objPrivateChatTargetMin.SetActive(false);

            UpdatePrivateChat();
        }

        UpdateNews();
    }

    /// <summary>
    /// Shows the tip templates in a cycle. With 3 templates, index goes 0, 1, 2, 0. The list must
    /// not be empty, because a length of zero makes the modulo throw.
    /// </summary>
    private void _ShowTips()
    {
        TipsTplItem[] list = TPLManager.instance.tipsTplItems;
        index++;

        index = index % list.Length;

        TipsTplItem item = list[index];

        Get_msgDown data = new Get_msgDown();
        data.name = OTManager.Get(item.senderKey);
        data.content = OTManager.Get(item.contentKey);

        // Inserted at index 0 of newsWorld; since UpdateNews shows the list in reverse, this entry
        // ends up as the last item, at the bottom.
        ChatManager.instance.newsWorld.Insert(0, data);

        UpdateNews();
    }

    /// <summary>
    /// Mirror of _OnClickPlus: stores the minimized mode, swaps the views and moves the private
    /// target row to the minimized layout.
    /// </summary>
    void _OnClickDecrease(GameObject go)
    {

        _proxy.isWebChatMax = false;
        //最小化按钮 +
        btnPlus.gameObject.SetActive(true);

        //最大化按钮 -
        btnDecrease.gameObject.SetActive(false);

        _objMax.SetActive(false);
        _objMin.SetActive(true);

        if (_proxy.chatType == 3)//密聊
        {
            _objPrivateChatTargetMax.SetActive(false);
            _objPrivateChatTargetMin.SetActive(true);

            UpdatePrivateChat();
        }

        UpdateNews();

    }

    /// <summary>
    /// Tests the label text but sends uiInput.value. World chat needs playerLevel of at least
    /// worldChatLevel. Private chat with no target shows a hint, yet still clears the input and
    /// starts the cooldown. Guild and other types send with target id 0.
    /// </summary>
    void _OnClickSend(GameObject go)
    {
        if (inputlable.text != null && _bCanSpeak && !inputlable.text.StartsWith("gm"))
        {
            if (string.IsNullOrEmpty(inputlable.text))
            {
                return;
            }

            if (_proxy.chatType == 2)
            {
                if (PlayerManager.me.playerLevel < PlayerManager.instance.worldChatLevel)
                {
                    Hint.Show(OTManager.Get("chat_level_no_enough", PlayerManager.instance.worldChatLevel.ToString()));
                    return;
                }

                _proxy.SendNews(1, uiInput.value, 0);
                uiInput.value = string.Empty;
                ResetSpeak();
            }
            else if (_proxy.chatType == 3)
            {
                if (_proxy.privateChatTarget == null)
                {
                    Hint.Show(OTManager.Get("chat_please_select_private_chat_target"));
                }
                else
                {
                    _proxy.SendNews(1, uiInput.value, _proxy.privateChatTarget.playerId);
                }
                uiInput.value = string.Empty;
                ResetSpeak();
            }
            else
            {
                _proxy.SendNews(1, uiInput.value, 0);
                uiInput.value = string.Empty;
                ResetSpeak();
            }
        }
        //gm 命令不走 冷却
        else if (inputlable.text.StartsWith("gm"))
        {
            // Text starting with "gm" skips the cooldown check. With serverMode 0 it is sent with
            // no level check and no new cooldown; otherwise it needs the world chat level and
            // starts a cooldown.
            if (_playerProxy.serverMode == 0)
            {
                //여기는 발송 
                _proxy.SendNews(1, uiInput.value, 0);
                uiInput.value = string.Empty;

            }
            else
            {
                if (PlayerManager.me.playerLevel < PlayerManager.instance.worldChatLevel)
                {
                    Hint.Show(OTManager.Get("chat_level_no_enough", PlayerManager.instance.worldChatLevel.ToString()));
                }
                else
                {
                    _proxy.SendNews(1, uiInput.value, 0);
                    uiInput.value = string.Empty;
                    ResetSpeak();
                }
            }
        }
        else
        {
            Hint.Show(OTManager.Get("chat_cooldown"));
        }
    }

    /// <summary>
    /// Starts a cooldown that ends after SPEAK_SPACING - spacingTime seconds; the default of 0
    /// gives the full 10 seconds. The current time is saved on the proxy so the next OnEnable can
    /// resume it.
    /// </summary>
    void ResetSpeak(int spacingTime = 0)
    {
        _bCanSpeak = false;
        _proxy.iLastSpeakTime = (int)TimeManager.instance.GetTimeInterval(0);
        iCooldownTime = spacingTime;
        Engine.Instance.StartCoroutine(SpeakSpacing());
    }

    /// <summary>
    /// Adds one per second until it reaches SPEAK_SPACING. Starting at 7, it waits 3 times and then
    /// allows speaking; starting at 10 or more, it allows speaking right away.
    /// </summary>
    IEnumerator SpeakSpacing()
    {
        while (iCooldownTime < SPEAK_SPACING)
        {
            iCooldownTime++;
            yield return new WaitForSeconds(1);
        }
        _bCanSpeak = true;
    }

    void _OnClickGuild(GameObject go)
    {
        _ShowChat(1);
    }

    void _OnClickWorld(GameObject go)
    {
        _ShowChat(2);
    }

    void _OnClickPrivate(GameObject go)
    {
        _ShowChat(3);
    }

    /// <summary>
    /// Each case stores the channel on the proxy, sets the target rows, resizes the input collider
    /// to the width of inputbg, disables the button of the active channel and asks the proxy for
    /// that channel's data. Guild returns before changing anything if the player has no guild.
    /// Leaving private clears the unread flag and sends protocol 28005; world sends 28005 every
    /// time, so it is sent twice when coming from private.
    /// </summary>
    void _ShowChat(int type)
    {
        switch (type)
        {
            case 2:
                if (_proxy.chatType == 3)
                {
                    _proxy.hasNewPrivateChat = false;
                    ProtocolManager.Send(28005, null);
                }
                ProtocolManager.Send(28005, null);
                _proxy.chatType = type;

                _objPrivateChatTargetMax.SetActive(false);
                _objPrivateChatTargetMin.SetActive(false);
                inputBoxCollider.size = new Vector2(inputbg.width, inputBoxCollider.size.y);

                world.isEnabled = false;
                guild.isEnabled = true;
                _btnPrivate.isEnabled = true;
                _proxy.GetChatData(2);
                break;
            case 1:
                if (!GuildManager.instance.isHaveGuild)
                {
                    Hint.Show(OTManager.Get("chat_not_join_guild_notice"), 110);
                    return;
                }

                if (_proxy.chatType == 3)
                {
                    _proxy.hasNewPrivateChat = false;
                    ProtocolManager.Send(28005, null);
                }
                _proxy.chatType = type;

                _objPrivateChatTargetMax.SetActive(false);
                _objPrivateChatTargetMin.SetActive(false);
                inputBoxCollider.size = new Vector2(inputbg.width, inputBoxCollider.size.y);

                world.isEnabled = true;
                guild.isEnabled = false;
                _btnPrivate.isEnabled = true;
                _proxy.GetChatData(1);
                break;
            case 3:
                _proxy.chatType = type;
                // Opening private chat counts as reading it, so the flag and the badge are cleared
                // before the target row is shown for the current view mode.
                _proxy.hasNewPrivateChat = false;
                objHasPrivateChat.SetActive(_proxy.hasNewPrivateChat);
                HasNewPrivateChat(false);
                ProtocolManager.Send(28005, null);

                if (_proxy.isWebChatMax)
                {
                    _objPrivateChatTargetMax.SetActive(true);
                    _objPrivateChatTargetMin.SetActive(false);
                }
                else
                {
                    _objPrivateChatTargetMax.SetActive(false);
                    _objPrivateChatTargetMin.SetActive(true);
                }

                UpdatePrivateChat();
                inputBoxCollider.size = new Vector2(inputbg.width, inputBoxCollider.size.y);

                world.isEnabled = true;
                guild.isEnabled = true;
                _btnPrivate.isEnabled = false;
                _proxy.GetChatData(3);
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// Picks the list for the current channel and returns without change for any other type. It
    /// fills only the container of the current view mode and then scrolls both scroll views to the
    /// bottom.
    /// </summary>
    public void UpdateNews()
    {
        List<Get_msgDown> list;
        switch (_proxy.chatType)
        {
            case 1:
                list = ChatManager.instance.newsGuild;
                break;
            case 2:
                list = ChatManager.instance.newsWorld;
                break;
            case 3:
                list = ChatManager.instance.newPrivate;
                break;
            default:
                return;
        }

        PhalanxTeam _phaCur = _proxy.isWebChatMax ? _phaMax : _phaMin;

        if (list.Count > 0)
        {
            // One item per message. items[i] gets list[Count - i - 1], so the first list entry is
            // displayed last.
            _phaCur.Reset(list.Count, 1, list.Count);
            type = list[0].type;
            for (int i = 0; i < _phaCur.items.Count; i++)
            {
                Pool.GetComponent<NewsItem>(_phaCur.items[i]).data = list[list.Count - i - 1];
                // Each item after the first sits below the one before it by that item's content
                // height, less fSpeakOffset. Example: previous y of 0, height 60 and offset 10
                // give a y of -50.
                if (i > 0)
                    _phaCur.items[i].transform.localPosition = new Vector3(
                            _phaCur.items[i].transform.localPosition.x,
                            _phaCur.items[i - 1].transform.localPosition.y
                            - Pool.GetComponent<NewsItem>(_phaCur.items[i - 1]).content.height + fSpeakOffset, 0);
            }
        }
        else
        {
            _phaCur.Reset(0, 1, 0);
        }

        _scrollMax.ResetPositionToBottom();
        _scrollMin.ResetPositionToBottom();

        if (list.Count > 0)
        {
            for (int i = 0; i < _phaCur.items.Count; i++)
            {
                // Runs after the scroll reset, so each item sees its final position.
                Pool.GetComponent<NewsItem>(_phaCur.items[i]).DragFinalished();
            }
        }
    }

    /// <summary>
    /// Writes only the label of the current view mode; with no target it shows the prompt text to
    /// pick one.
    /// </summary>
    public void UpdatePrivateChat()
    {
        if (_proxy.isWebChatMax)
        {
            _txtPrivateChatNameMax.text = (_proxy.privateChatTarget != null)
                                    ? _proxy.privateChatTarget.playerName
                                    : OTManager.Get("chat_please_select_private_chat_target");
        }
        else
        {
            _txtPrivateChatNameMin.text = (_proxy.privateChatTarget != null)
                                    ? _proxy.privateChatTarget.playerName
                                    : OTManager.Get("chat_please_select_private_chat_target");
        }
    }

    /// <summary>
    /// Tween time grows with the distance, where a full vec3MoveOffset.x is 0.2 seconds. Example: a
    /// distance of 100 with an offset of 200 gives 0.1 seconds.
    /// </summary>
    void OnClickMove(GameObject go, Vector3 v)
    {
        _fOpenDelayTime = Mathf.Abs(go.transform.localPosition.x - v.x) / vec3MoveOffset.x * 0.2f;
        TweenPosition.Begin(go, _fOpenDelayTime, v);
    }

    //点左下角输入框
    void _OnSelect(GameObject go)
    {
        InputPanel.Show(inputChat);
    }

    /// <summary>
    /// Applies the current max/min layout again and then opens private chat, so the target row ends
    /// up in the view that is shown.
    /// </summary>
    public void StartPrivateChat()
    {
        if (_proxy.isWebChatMax)
        {
            _OnClickPlus(null);
        }
        else
        {
            _OnClickDecrease(null);
        }
        _OnClickPrivate(null);
    }

    /// <summary>
    /// The show argument is not read; the badge follows _proxy.hasNewPrivateChat and changes only
    /// while another channel is open.
    /// </summary>
    public void HasNewPrivateChat(bool show)
    {
        if (_proxy.chatType != 3)
        {
            objHasPrivateChat.SetActive(_proxy.hasNewPrivateChat);
        }
    }

    #endregion

    /// <summary>
    /// Removes the listener and each click handler added in OnEnable, so re-enabling does not
    /// attach them twice.
    /// </summary>
    void OnDisable()
    {
        EventManager.instance.RemoveEventListener<System.Action>(GuildManager.instance, "GUILD_BE_REMOVED", _OnBeRemoved);

        Pool.GetComponent<UIEventListener>(send).onClick -= _OnClickSend;
        Pool.GetComponent<UIEventListener>(world).onClick -= _OnClickWorld;
        Pool.GetComponent<UIEventListener>(guild).onClick -= _OnClickGuild;
        Pool.GetComponent<UIEventListener>(btnPlus).onClick -= _OnClickPlus;
        Pool.GetComponent<UIEventListener>(btnDecrease).onClick -= _OnClickDecrease;
        Pool.GetComponent<UIEventListener>(inputChat).onClick -= _OnSelect;
        Pool.GetComponent<UIEventListener>(_btnPrivate).onClick -= _OnClickPrivate;

    }


    IEnumerator ResetTime()
    {
        yield return new WaitForSeconds(0.5f);
        doubleClick = false;
    }

    /// <summary>
    /// Return sends as if the send button were clicked; doubleClick stops a repeat until ResetTime
    /// clears it.
    /// </summary>
    void Update()
    {
        if (Input.GetKey(KeyCode.Return) && doubleClick == false && send != null)
        {
            doubleClick = true;
            _OnClickSend(send.gameObject);
            StartCoroutine(ResetTime());
        }
    }
}
