/*
 * Drives the chat window: it switches between guild (1), world (2) and private (3) tabs, sends
 * typed messages through ChatProxy, and rebuilds the message list from ChatManager when UpdateNews
 * is called. _Init wires the click handlers, slides the panel in and starts _OpenFinish, which
 * waits for the slide before fetching the current tab's messages and re-enabling touch. _Dispose
 * undoes those subscriptions. A per-message cooldown of SPEAK_SPACING seconds is shared through
 * ChatProxy.iLastSpeakTime, so it still holds after the panel is closed and reopened. A top hint
 * line shows the guild fight countdown, fed by GuildFightStatusDown replies and ticked down each
 * second by _UpdateTime.
 */
using System;
using System.Collections.Generic;
using NetProtocol;
using UnityEngine;
using Basic.Net.Protocol;
using Basic.Managers;
using PureMVC.Patterns;
using System.Collections;

/// <summary>
/// 聊天面板
/// </summary>
public class ChatPanel : Panel
{

    /// <summary>
    /// Seconds a player must wait between messages; _SpeakSpacing counts _iCooldownTime up to this
    /// value before _bCanSpeak turns true again.
    /// </summary>
    private const int SPEAK_SPACING = 10;

    //聊天类型
    private int _type = 2;
    private const int MAX_SEND_NUM = 10;
    private const int GUILD_INPUT_WIDTH_OFFSET = 80;
    private const int PRIVATE_INPUT_WIDTH_OFFSET = -90;
    private const int MAX_CHAT_NUM = 30;
    private Layout_ChatPanel _mLayout;
    /// <summary>
    /// Looks up the Layout_ChatPanel component on first use and caches it; every widget property
    /// below reads through it.
    /// </summary>
    private Layout_ChatPanel _layout
    {
        get
        {
            if (_mLayout == null)
            {
                _mLayout = GetComponent<Layout_ChatPanel>();
            }
            return _mLayout;
        }
    }

    /// <summary>
    /// Plain pass-throughs to the layout component, so the rest of the class never touches
    /// Layout_ChatPanel directly.
    /// </summary>
    public AsynPhalanx ph { get { return _layout.ph; } }
    public UIInput uiInput { get { return _layout.uiInput; } }
    public UISprite Bg { get { return _layout.Bg; } }
    public UISprite inputbg { get { return _layout.inputbg; } }
    public UISprite spCloseBg { get { return _layout.spCloseBg; } }
    public UIButton send { get { return _layout.send; } }
    public UIButton btnWorld { get { return _layout.btnWorld; } }
    public UIButton btnGuild { get { return _layout.btnGuild; } }
    public UIButton btnPrivate { get { return _layout.btnPrivate; } }
    public UIButton close { get { return _layout.close; } }
    public UILabel inputlable { get { return _layout.inputlable; } }
    public UILabel inputChat { get { return _layout.inputChat; } }
    public UILabel Num { get { return _layout.Num; } }
    public UILabel textPrivateChatTarget { get { return _layout.textPrivateChatTarget; } }
    public GameObject objInput { get { return _layout.objInput; } }
    public GameObject show { get { return _layout.show; } }
    public GameObject buyshow { get { return _layout.buyshow; } }
    public GameObject obgMovePanel { get { return _layout.obgMovePanel; } }
    public GameObject objHasNewPirvateChat { get { return _layout.objHasNewPirvateChat; } }
    public UIScrollView scroll { get { return _layout.scroll; } }
    public Vector3 vec3MoveOffset { get { return _layout.vec3MoveOffset; } }
    public BoxCollider inputBoxCollider { get { return _layout.inputBoxCollider; } }
    public float fSpeakOffset { get { return _layout.fSpeakOffset; } }
    public UILabel topHintLabel { get { return _layout.topHintLabel; } }
    public Vector3 vec3InputInitPos { get { return _layout.vec3InputInitPos; } }
    public Vector3 vec3InputPrivateChatPos { get { return _layout.vec3InputPrivateChatPos; } }

    /// <summary>
    /// Fetched from the PureMVC facade on every access instead of being cached.
    /// </summary>
    private ChatProxy _proxy
    {
        get
        {
            return Facade.Instance.RetrieveProxy(ChatProxy.NAME) as ChatProxy;
        }
    }

    private PlayerProxy _playerProxy
    {
        get
        {
            return Facade.Instance.RetrieveProxy(PlayerProxy.NAME) as PlayerProxy;
        }
    }

    /// <summary>
    /// Free sends left before a world message triggers the diamond prompt in _OnClickSend;
    /// UpdateNews puts it back to 10 when the current list is empty.
    /// </summary>
    private int _iSendNum = MAX_SEND_NUM;
    private Vector3 _vec3InitPosition;
    private bool _bResetPosition = false;
    /// <summary>
    /// Input label width captured on the first _Init; _ShowChat widens or narrows from this base
    /// for each tab.
    /// </summary>
    private int _iInputlableWidth = 0;
    /// <summary>
    /// Duration of the slide-in tween, set by OnClickMove and used by _OpenFinish as its wait time.
    /// </summary>
    private float _fOpenDelayTime = 0.0f;
    /// <summary>
    /// Stays false until _OpenFinish has re-enabled touch, so _Dispose knows whether it still has
    /// to do that itself.
    /// </summary>
    private bool _bOpenFinish = false;
    private bool _bCanSpeak = true;
    /// <summary>
    /// Seconds already elapsed in the current cooldown; the cooldown ends once it reaches
    /// SPEAK_SPACING.
    /// </summary>
    private int _iCooldownTime = SPEAK_SPACING;
    private string _guildFightStr = string.Empty;
    private bool _isGuildFightStarted = false;
    /// <summary>
    /// Seconds remaining on the guild fight countdown shown in the top hint.
    /// </summary>
    private long _surplusEndTime = 0;
    private Action _onClose = null;

    protected void OnEnable()
    {
        // The guild fight countdown only ticks for players in a guild; _Dispose stops it by name.
        base.OnEnable();
        if (GuildManager.instance.IsHaveGuild)
        {
            StartCoroutine("_UpdateTime");
        }
        StartCoroutine(YieldTween());
    }

    /// <summary>
    /// Waits one frame, then starts the TweenPosition on the "Chat" child; OnDisable rewinds it, so
    /// each enable replays the animation from its start.
    /// </summary>
    private IEnumerator YieldTween()
    {
        yield return null;
        Transform trans= transform.FindChild("Chat");
        if (trans)
        {
            TweenPosition tp = trans.GetComponent<TweenPosition>();
            if (null != tp)
            {
                tp.enabled = true;
            }
        }
    }

    private void OnDisable()
    {
        Transform trans = transform.FindChild("Chat");
        if (trans)
        {
            TweenPosition tp = trans.GetComponent<TweenPosition>();
            if (null != tp)
            {
                tp.ResetToBeginning();
            }
        }
    }

    /// <summary>
    /// Handlers are added here and removed in _Dispose, so each open of the panel adds one
    /// subscription and each close removes it.
    /// </summary>
    protected override void _Init()
    {
        EventManager.instance.AddEventListener<Action>(GuildManager.instance, "GUILD_BE_REMOVED", _OnBeRemoved);
        // --获取帮会是否已经开始（开始时间到了，没开始）
        ProtocolManager.instance.AddProtocolListent<PtAction<GuildFightStatusDown>>(30042, _OnGuildFightInfo);

        _ShowHint();
        Pool.GetComponent<UIEventListener>(send.gameObject).onClick += _OnClickSend;
        Pool.GetComponent<UIEventListener>(btnWorld.gameObject).onClick += _OnClickWorld;
        Pool.GetComponent<UIEventListener>(btnGuild.gameObject).onClick += _OnClickGuild;
        Pool.GetComponent<UIEventListener>(close.gameObject).onClick += _OnClickClose;
        Pool.GetComponent<UIEventListener>(Mask).onClick += _OnClickClose;
        Pool.GetComponent<UIEventListener>(btnPrivate.gameObject).onClick += _OnClickPrivate;

        // The first open records the label width and panel position; later opens restore that
        // position, so each open starts from the same place.
        if (_bResetPosition == true)
        {
            transform.localPosition = _vec3InitPosition;
        }
        else
        {
            // Read before _ShowChat below changes the width, so the stored value is the untouched
            // base width.
            _iInputlableWidth = inputlable.width;
            _vec3InitPosition = transform.localPosition;
            _bResetPosition = true;
        }

        // Resetting the moving panel to zero first makes the slide cover the full offset, so
        // _fOpenDelayTime is a full popOutTime scaled by the distance ratio.
        obgMovePanel.transform.localPosition = Vector3.zero;
        MovePanel(true);
		// Touch stays off until _OpenFinish runs after the slide; the comment on _OpenFinish gives
		// the reason.
		DisableTouch();
        _bOpenFinish = false;
        StopCoroutine("_OpenFinish");
        StartCoroutine("_OpenFinish");
        _ShowChat(_proxy.chatType);

        // Until the private tab has been opened once (_OnClickPrivate sets hadGetData_chat), the
        // new-private-chat marker follows the login flag instead of the proxy.
        if (GetDataOnce.hadGetData_chat)
        {
            objHasNewPirvateChat.SetActive(_proxy.hasNewPrivateChat);
        }
        else
        {
            objHasNewPirvateChat.SetActive(GetDataOnce.login_chat);
        }

        // Example: if the last message was 4 seconds ago, speaking is locked and _SpeakSpacing
        // counts from 4 to 10, unlocking after about 6 more seconds.
        int iSpeakTime = (int)TimeManager.instance.GetTimeInterval(_proxy.iLastSpeakTime);
        if (iSpeakTime < SPEAK_SPACING)
        {
            _bCanSpeak = false;
            _iCooldownTime = iSpeakTime;
            StopCoroutine("_SpeakSpacing");
            StartCoroutine("_SpeakSpacing");
        }
        else
        {
            _bCanSpeak = true;
        }
    }

    /// <summary>
    /// A player removed from their guild is moved to the world tab.
    /// </summary>
    private void _OnBeRemoved()
    {
        _OnClickWorld(gameObject);
    }

    //动画播放结束协程，因为4.5版本之前，UIPanel更改alpha值会导致内部4个按钮复位问题，使用协程禁用，ShowAnimation完成后启用
    IEnumerator _OpenFinish()
    {
        yield return new WaitForSeconds(_fOpenDelayTime);
        // The fetch for the current tab is held back until the slide-in has finished.
        _proxy.GetChatData((byte)_proxy.chatType);
		EnableTouch();
        _bOpenFinish = true;
    }
    //发送信息
    void _OnClickSend(GameObject go)
    {
		// Non-"gm" text is sent only when the cooldown allows it. Text starting with "gm" skips
		// this branch and goes to the next one, so the cooldown does not block it.
		if(inputlable.text != null
                && _bCanSpeak == true
                && !inputlable.text.StartsWith("gm"))
        {
            if(!string.IsNullOrEmpty(inputlable.text))
            {
				// World chat needs the configured level. Once _iSendNum reaches zero, each send
				// asks the player to confirm spending 5 diamonds, and the confirm callback checks
				// the balance again before sending.
				if(_proxy.chatType == 2)
				{
					if (PlayerManager.me.playerLevel < PlayerManager.instance.worldChatLevel)
					{
						Hint.Show(OTManager.Get("chat_level_no_enough", new string[] { PlayerManager.instance.worldChatLevel.ToString() }));
						return;
					}
					else if(_iSendNum <= 0)
					{
						Alert alert = Pool.GetUI<Alert>("GUI_Alert",Scene.Instance.uiLayer2D);
                        alert.SetAlertInfo(OTManager.Get("chat_whether_user_diamond", new string[] { "5" }),
                            () => {
                                if (PlayerManager.me.playerDiamond < 5)
                                {
                                    Alert stPower = Pool.GetUI<Alert>("GUI_Alert", Scene.Instance.uiLayer2D);
                                    stPower.ShowDiamondNotEnough();
                                    return;
                                }
                                _proxy.SendNews(1,inputlable.text, 0);
                                uiInput.value = string.Empty;
                                ResetSpeak();
                            }, null);
						return;
					}
				}

                // Private messages need a selected target and are addressed to its playerId; guild
                // and world messages pass 0 as the target.
                if (_proxy.chatType == 3)
                {
                    if (_proxy.privateChatTarget == null)
                    {
                        Hint.Show(OTManager.Get("chat_please_select_private_chat_target"));
                    }
                    else
                    {
                        _proxy.SendNews(1, inputlable.text, _proxy.privateChatTarget.playerId);
                    }
                }
                else
                {
                    _proxy.SendNews(1, inputlable.text, 0);
                }
				uiInput.value = string.Empty;
                ResetSpeak();
            }
        }
        else if(inputlable.text.StartsWith("gm"))
        {
            // On a test server, "gm" text is sent with no level check and no cooldown reset;
            // elsewhere it must pass the world chat level and starts the cooldown.
            if (_playerProxy.serverMode == (int)SERVER_MODE.TEST)
            {
                _proxy.SendNews(1, inputlable.text, 0);
                uiInput.value = string.Empty;
                return;
            }
            else if (PlayerManager.me.playerLevel < PlayerManager.instance.worldChatLevel)
            {
                Hint.Show(OTManager.Get("chat_level_no_enough", new string[] { PlayerManager.instance.worldChatLevel.ToString() }));
                return;
            }
            _proxy.SendNews(1, inputlable.text, 0);
            uiInput.value = string.Empty;
            ResetSpeak();
        }
        else
        {
            Hint.Show(OTManager.Get("chat_cooldown"));
        }
    }

    /// <summary>
    /// Counts once per second until _iCooldownTime reaches SPEAK_SPACING; callers stop any earlier
    /// copy by name first, so only one countdown runs.
    /// </summary>
    IEnumerator _SpeakSpacing()
    {
        while (_iCooldownTime < SPEAK_SPACING)
        {
            _iCooldownTime++;
            yield return new WaitForSeconds(1);
        }
        _bCanSpeak = true;
    }

    /// <summary>
    /// 重置说话间隔
    /// </summary>
    /// <param name="spacingTime">间隔时间</param>
    private void ResetSpeak(int spacingTime = 0)
    {
        _bCanSpeak = false;
        _proxy.iLastSpeakTime = (int)TimeManager.instance.GetTimeInterval(0);
        _iCooldownTime = spacingTime;
        StopCoroutine("_SpeakSpacing");
        StartCoroutine("_SpeakSpacing");
    }
    //帮会消息
    void _OnClickGuild(GameObject go)
    {
        // Without a guild the guild tab only shows a hint and neither the tab nor the data
        // changes.
        if (!GuildManager.instance.isHaveGuild)
        {
            Hint.Show(OTManager.Get("chat_not_join_guild_notice"), 110);
            return;
        }
        _ShowChat(1);
        _proxy.GetChatData(1);
    }
    //世界消息
    void _OnClickWorld(GameObject go)
    {
        _ShowChat(2);
        _proxy.GetChatData(2);
    }

    //私聊消息
    void _OnClickPrivate(GameObject go)
    {
        // Marks the private tab as visited, so later opens of the panel take the new-message
        // marker from ChatProxy.hasNewPrivateChat.
        GetDataOnce.hadGetData_chat = true;
        _ShowChat(3);
        _proxy.GetChatData(3);
    }

    //开启私聊
    public void StartPrivateChat()
    {
        _OnClickPrivate(gameObject);
    }

    /// <summary>
    /// Stores the tab in ChatProxy and adjusts the input for it. The label is the base width on
    /// world, 80 wider on guild and 90 narrower on private; the background is 20 wider than the
    /// label and the collider matches the background. With a base of 300: world 300/320, guild
    /// 380/400, private 210/230. The active tab's button is disabled.
    /// </summary>
    void _ShowChat(int type)
    {
        _proxy.chatType = type;
        switch (type)
        {
            case 2:
                {
                    show.SetActive(true);
                    textPrivateChatTarget.gameObject.SetActive(false);
                    inputlable.width = _iInputlableWidth;
                    inputbg.width = _iInputlableWidth + 20;
                    objInput.transform.localPosition = vec3InputInitPos;
                    inputBoxCollider.size = new Vector3(inputbg.width, inputBoxCollider.size.y);
                    btnWorld.isEnabled = false;
                    btnGuild.isEnabled = true;
                    btnPrivate.isEnabled = true;
                    break;
                }
            case 1:
                {
                    show.SetActive(false);
                    textPrivateChatTarget.gameObject.SetActive(false);
                    inputlable.width = _iInputlableWidth + GUILD_INPUT_WIDTH_OFFSET;
                    inputbg.width = _iInputlableWidth + GUILD_INPUT_WIDTH_OFFSET + 20;
                    objInput.transform.localPosition = vec3InputInitPos;
                    inputBoxCollider.size = new Vector3(inputbg.width, inputBoxCollider.size.y);
                    btnWorld.isEnabled = true;
                    btnGuild.isEnabled = false;
                    btnPrivate.isEnabled = true;
                    break;
                }
            case 3:
                {
                    show.SetActive(false);
                    // Opening the private tab counts as reading it, so HasNewPrivateChat takes its
                    // clearing branch here.
                    HasNewPrivateChat(false);
                    textPrivateChatTarget.gameObject.SetActive(true);
                    if (_proxy.privateChatTarget != null)
                    {
                        textPrivateChatTarget.text = _proxy.privateChatTarget.playerName;
                    }
                    else
                    {
                        textPrivateChatTarget.text = OTManager.Get("chat_please_select_private_chat_target");
                    }
                    inputlable.width = _iInputlableWidth + PRIVATE_INPUT_WIDTH_OFFSET;
                    inputbg.width = _iInputlableWidth + PRIVATE_INPUT_WIDTH_OFFSET + 20;
                    objInput.transform.localPosition = vec3InputPrivateChatPos;
                    inputBoxCollider.size = new Vector3(inputbg.width, inputBoxCollider.size.y);
                    btnWorld.isEnabled = true;
                    btnGuild.isEnabled = true;
                    btnPrivate.isEnabled = false;
                    break;
                }
            default:
                break;
        }

    }



    //关闭 
    void _OnClickClose(GameObject go)
    {
        // Sends C_MSG_READ first, then asks for the panel to be hidden; the panel does not
        // deactivate itself.
        ProtocolManager.Send((int)Protocol.C_MSG_READ, null);
        Facade.Instance.SendNotification("HIDE_CHAT_PANEL");
		Facade.Instance.SendNotification("SEVEN_HIDE_TARGET_PANEL", SevenGotoCmd.Type.ChatView);
    }

    /// <summary>
    /// Holds one callback, replaced by any later call and run at the end of _Dispose.
    /// </summary>
    public void RegistOnClose(Action onClose)
    {
        _onClose = onClose;
    }

    //更新消息
    public void UpdateNews()
    {
        scroll.ResetPosition();

        List<Get_msgDown> newList = null;

        // The list shown comes from ChatManager and is chosen by the current tab.
        switch (_proxy.chatType)
        {
            case 1:
                newList = ChatManager.instance.newsGuild;
                break;
            case 2:
                newList = ChatManager.instance.newsWorld;
                break;
            case 3:
                newList = ChatManager.instance.newPrivate;
                break;
            default:
                break;
        }

        if (newList.Count > 0)
        {
            // After the build, each item is placed under the one before it: y = previous y −
            // previous bg.height + fSpeakOffset. For example, previous y 0, height 120 and offset
            // 10 put the next item at −110. NewsItem sets bg.height from its text, so rows grow
            // with the message.
            ph.Build<NewsItem, Get_msgDown>(MAX_CHAT_NUM, 1, newList.ToArray());
            _type = newList[0].type;

            for (int i = 0; i < ph.items.Count; i++)
            {
                if (i > 0)
                {
                    ph.items[i].transform.localPosition =
                        new Vector3(ph.items[i].transform.localPosition.x,
                                    ph.items[i - 1].transform.localPosition.y
                                    - ph.items[i - 1].GetComponent<NewsItem>().bg.height
                                    + fSpeakOffset
                                    , 0f);
                }
            }
        }
        else
        {
            ph.Build<NewsItem, Get_msgDown>(0, 1, newList.ToArray());
            _iSendNum = 10;
        }
    }

    //更改聊天面板位置
    public void MovePanel(bool isIn)
    {
        if (isIn)
        {
            OnClickMove(obgMovePanel, vec3MoveOffset);
        }
        else
        {
            OnClickMove(obgMovePanel, Vector3.zero);
        }
    }

    /// <summary>
    /// Duration = |current x − target x| / vec3MoveOffset.x × popOutTime; moving from 0 to an
    /// offset of 400 with popOutTime 0.3 gives 0.3 seconds. The result is also kept as
    /// _fOpenDelayTime.
    /// </summary>
    private void OnClickMove(GameObject go, Vector3 v)
    {
        _fOpenDelayTime = Mathf.Abs(go.transform.localPosition.x - v.x) / vec3MoveOffset.x * popOutTime;
        TweenPosition.Begin(go, _fOpenDelayTime, v);
    }

    protected override void _Dispose()
    {
        StopCoroutine("_UpdateTime");
        // Undoes the DisableTouch from _Init when the panel closes before _OpenFinish has run.
        if (_bOpenFinish == false)
        {
			EnableTouch();
        }
        EventManager.instance.RemoveEventListener<Action>(GuildManager.instance, "GUILD_BE_REMOVED", _OnBeRemoved);
        ProtocolManager.instance.RemoveProtocolListent<PtAction<GuildFightStatusDown>>(30042, _OnGuildFightInfo);
        Pool.GetComponent<UIEventListener>(send.gameObject).onClick -= _OnClickSend;
        Pool.GetComponent<UIEventListener>(btnWorld.gameObject).onClick -= _OnClickWorld;
        Pool.GetComponent<UIEventListener>(btnGuild.gameObject).onClick -= _OnClickGuild;
        Pool.GetComponent<UIEventListener>(close.gameObject).onClick -= _OnClickClose;
        Pool.GetComponent<UIEventListener>(Mask).onClick -= _OnClickClose;
        Pool.GetComponent<UIEventListener>(btnPrivate.gameObject).onClick -= _OnClickPrivate;
        obgMovePanel.transform.localPosition = Vector3.zero;
        if (_onClose != null)
        {
            _onClose();
        }

    }

    private void _OnGuildFightInfo(int errCode, GuildFightStatusDown down)
    {
        //空 type=5，表示今日帮会战已经结束
        if (down.type == 5)
        {
            topHintLabel.text = OTManager.Get("chat_tomorrow_can_join_guild_fight");
            return;
        }
        else
        {
            _UpdateGuildFightTime(down.startRemain, down.endRemain, down.rewardsIndex, down.rewardsRemain);
        }
    }

    /// <summary>
    /// A startRemain of zero or less counts as started. Before the start it counts down to the
    /// start; after it, to the reward when rewardsRemain is positive, otherwise to the end. The
    /// label finally shows _guildFightStr in place of the branch text.
    /// </summary>
    private void _UpdateGuildFightTime(long startR,long overR, byte index, int rewardsR)
    {
        _isGuildFightStarted = startR > 0 ?false:true;
        if (_isGuildFightStarted)
        {
            if (rewardsR > 0)
            {
                _surplusEndTime = rewardsR;
                _guildFightStr = OTManager.Get("guild_rewards_time_distance",new string[]{index.ToString()});
                topHintLabel.text = OTManager.Get("chat_guild_fight_rewards_distance", new string[] { index.ToString() });
            }
            else
            {
                _surplusEndTime = overR;
                _guildFightStr = OTManager.Get("guild_fight_end");
                topHintLabel.text = OTManager.Get("chat_guild_fight_rewards_distance");
            }
        }
        else
        {
            _surplusEndTime = startR;
            _guildFightStr = OTManager.Get("guild_fight_start");
            topHintLabel.text = OTManager.Get("chat_guild_fight_start_distance");
        }
        topHintLabel.text = _guildFightStr;
    }

    /// <summary>
    /// Ticks _surplusEndTime down once per second while it is positive and rewrites the hint each
    /// tick; it loops until _Dispose stops it.
    /// </summary>
    IEnumerator _UpdateTime()
    {
        while (true)
        {
            yield return new WaitForSeconds(1);
            if (_surplusEndTime > 0)
            {
                --_surplusEndTime;
                if (_surplusEndTime < 0)
                {
                    topHintLabel.text = string.Empty;
                }
                else
                {
                    topHintLabel.text = _guildFightStr;
                }
            }

        }
    }

    /// <summary>
    /// Splits a count of seconds into hours, minutes and seconds, e.g. 3725 becomes 1, 2 and 5, and
    /// lets TimeManager format them.
    /// </summary>
    private string _GetFormatedTime(string separator = ":", int currentTime = 0)
    {
        int s = (int)(currentTime % 60);
        int min = (int)((currentTime / 60) % 60);
        int hour = (int)(currentTime / 3600);
        string str_s = s.ToString();
        string str_min = min.ToString();
        string str_hour = hour.ToString();
        string time = TimeManager.instance.ChangeTimeToString(hour, min, s);
        return time;
    }

    /// <summary>
    /// Guild members get an empty hint until the fight info reply arrives through the protocol
    /// 30042 listener added in _Init.
    /// </summary>
    private void _ShowHint()
    {
        if (!GuildManager.instance.isHaveGuild)
        {
            topHintLabel.text = OTManager.Get("chat_can_creat_or_join_guild_to_join_guild_fight_tomorrow");
        }
        else
        {
            topHintLabel.text = string.Empty;
            ProtocolManager.instance.SendMessage((int)Protocol.C_GUILD_GUILD_FIGHT_INFO, null);
        }
    }

	/// <summary>
	/// When the private tab is already showing, the show argument is ignored: the flag is cleared,
	/// the marker hidden, and the outside notification is told to hide as well.
	/// </summary>
	public void HasNewPrivateChat(bool show)
	{
		if(_proxy.chatType != 3)
		{
			objHasNewPirvateChat.SetActive(show);
		}
		else
		{
			_proxy.hasNewPrivateChat = false;
			objHasNewPirvateChat.SetActive(false);
			Facade.Instance.SendNotification("SHOW_NEW_PRIVATE_CHAT_NOTIFICATION",false);
		}
	}

    /// <summary>
    /// Refreshes the target name after a row sets ChatProxy.privateChatTarget; NewsItem sends
    /// UPDATE_PRIVATE_CHAT for that.
    /// </summary>
    public void UpdatePrivateChat()
    {
        textPrivateChatTarget.gameObject.SetActive(true);
        if (_proxy.privateChatTarget != null)
        {
            textPrivateChatTarget.text = _proxy.privateChatTarget.playerName;
        }
        else
        {
            textPrivateChatTarget.text = OTManager.Get("chat_please_select_private_chat_target");
        }
    }
}
