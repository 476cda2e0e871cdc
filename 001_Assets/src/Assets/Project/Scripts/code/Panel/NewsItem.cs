/*
 * Renders one chat message as a row in the panel's AsynPhalanx list and handles clicks on it.
 * Assigning data fills labels and icons, and sizes bg to the text so ChatPanel can stack rows.
 * Private-tab rows lay out differently for own and received messages. Clicks on the row, avatar or
 * name lead to a shared reward, a mine battle, a player info request or a new private chat target.
 */
using UnityEngine;
using NetProtocol;
using Basic.Managers;
using PureMVC.Patterns;

public class NewsItem : MonoBehaviour, IAsynPhalanxItem<Get_msgDown>
{
    /// <summary>
    /// Subtype value for mine messages; a click on such a row sends a capture battle request.
    /// </summary>
    private const int chat_subtype_mine = 3;

    private Layout_NewsItem _mLayout;
    private Layout_NewsItem _layout
    {
        get
        {
            if(_mLayout == null)
            {
                _mLayout = GetComponent<Layout_NewsItem>();
            }
            return _mLayout;
        }
    }

    public UILabel name { get { return _layout.name; } }
    public UILabel content { get { return _layout.content; } }
    public UILabel level { get { return _layout.level; } }
    public UILabel time { get { return _layout.time; } }
    public UILabel textSendToMe { get { return _layout.textSendToMe; } }
    public UILabel textSendToOther { get { return _layout.textSendToOther; } }
    public UISprite imgItem { get { return _layout.imgItem; } }
    public UISprite imgLevelBg { get { return _layout.imgLevelBg; } }
    public UISprite imgHeroFrame { get { return _layout.imgHeroFrame; } }
    public UISprite bg { get { return _layout.bg; } }
    public UISprite line { get { return _layout.line; } }
    public UISprite imgMonthCard { get { return _layout.imgMonthCard; } }
    public UISprite webMonthCard { get { return _layout.webMonthCard; } }

    /// <summary>
    /// The setter runs UpdateNews even when the same object is assigned again, so reassigning
    /// refreshes the row with current state such as elapsed time.
    /// </summary>
    public Get_msgDown data
    {
        get { return _data; }
        set
        {
            if (!ReferenceEquals(value, _data))
            {
                _data = value;
            }
            if (_data != null)
            {
                UpdateNews(_data);
            }
        }
    }

    private Get_msgDown _data;

    /// <summary>
    /// Added to the content height for the row background; content 40 high gives a bg of 106.
    /// </summary>
    int _bgOffset = 66;

    private ChatProxy _proxy
    {
        get
        {
            return Facade.Instance.RetrieveProxy(ChatProxy.NAME) as ChatProxy;
        }
    }

    private UIPanel _thisPanel;
    public UIScrollView scroll;

    private BoxCollider collider;

    void Start()
    {
        Pool.GetComponent<UIEventListener>(gameObject).onClick += _OnClickRead;
        Pool.GetComponent<UIEventListener>(imgItem.gameObject).onClick += _OnClickPlayerIcon;
        Pool.GetComponent<UIEventListener>(name.gameObject).onClick += _OnClickPlayerName;
    }

    /// <summary>
    /// Turns the row's collider on only when the row is inside the visible part of the scroll view,
    /// so rows out of view do not take clicks.
    /// </summary>
    public void DragFinalished()
    {
        if (collider == null)
        {
            collider = GetComponent<BoxCollider>();
        }
        if (_CheckInScrollView())
        {
            collider.enabled = true;
        }
        else
        {
            collider.enabled = false;
        }
    }

    /// <summary>
    /// Only in the private tab. The new target is the other party: the sender for received
    /// messages, the recipient for the player's own. The notification makes ChatPanel show the
    /// name.
    /// </summary>
    private void _OnClickPlayerName(GameObject go)
    {
        if (_proxy.chatType == 3)
        {
            if (_data.fromPlayerId != PlayerManager.me.playerId)
            {
                _proxy.privateChatTarget = new GetChatPlayerInfoDown
                {
                    playerId = _data.fromPlayerId,
                    playerName = _data.name,
                };
            }
            else
            {
                _proxy.privateChatTarget = new GetChatPlayerInfoDown
                {
                    playerId = _data.toPlayerId,
                    playerName = _data.toPlayerName,
                };
            }
            Facade.Instance.SendNotification("UPDATE_PRIVATE_CHAT");
        }
    }

    /// <summary>
    /// Requests info only for other players; tapping one's own avatar does nothing.
    /// </summary>
    private void _OnClickPlayerIcon(GameObject go)
    {
        if (_data.fromPlayerId != PlayerManager.me.playerId)
        {
            _proxy.GetChatPlayerInfo(_data.fromPlayerId);
        }
    }

    /// <summary>
    /// Subtype 2 opens a shared reward. Mine messages need the level of the first mine template and
    /// start a capture battle against another player's fightId; the player's own mine messages do
    /// nothing.
    /// </summary>
    private void _OnClickRead(GameObject go)
    {

        if (_data.subtype == 2)
        {
            Facade.Instance.SendNotification("SHARE_REWARD",_data);
        }
        else if(_data.subtype==chat_subtype_mine)
        {
            if (PlayerManager.me.playerLevel>=TPLManager.instance.mineCommonTplItem[0].openLevel)
            {
                if (_data.fromPlayerId != PlayerManager.me.playerId)
                {
                    ProtocolManager.Send((int)Protocol.C_MINE_CAPTURE_OTHER_BATTLE, _data.fightId);
                }
                
            }
            else
            {
                Hint.Show(OTManager.Get("prophesy_level_enter_limit", new string[] { TPLManager.instance.mineCommonTplItem[0].openLevel.ToString() }));
            }
        }
    }

    public void UpdateNews(Get_msgDown news)
    {
        if (news != null)
        {
            if (news.monthCard == 1)
			{
				imgMonthCard.gameObject.SetActive(true);
			}
			else
			{
				imgMonthCard.gameObject.SetActive(false);
			}

            // In private chat the player's own messages hide the portrait and show the "send" text
            // with the recipient's name. Received ones show the portrait, the "say" text and the
            // sender, with a GM wrapper when fromPlayerType is 2.
            if (_proxy.chatType == 3)
            {
                if (news.fromPlayerId == PlayerManager.me.playerId)
                {
                    _ShowPlayerInfo(false);
                    textSendToOther.text = OTManager.Get("gui_CP_send");
                    textSendToOther.gameObject.SetActive(true);
                    textSendToMe.gameObject.SetActive(false);
                    name.text = news.toPlayerName;
                }
                else
                {
                    _ShowPlayerInfo(true);
                    textSendToOther.gameObject.SetActive(false);
                    textSendToMe.text = OTManager.Get("gui_CP_say");
                    textSendToMe.gameObject.SetActive(true);
                    imgItem.spriteName = news.icon;
                    imgHeroFrame.spriteName = ItemManager.instance.GetIconFromId(news.frameId);
                    name.text = news.fromPlayerType == 2 ? OTManager.Get("chat_gm",new string[]{news.name}) : news.name;
                    level.text = news.level.ToString();
                }
            }
            else
            {
                _ShowPlayerInfo(true);
                textSendToOther.gameObject.SetActive(false);
                textSendToMe.gameObject.SetActive(false);
                imgItem.spriteName = news.icon;
                imgHeroFrame.spriteName = ItemManager.instance.GetIconFromId(news.frameId);
                name.text = news.fromPlayerType == 2 ? OTManager.Get("chat_gm", new string[] { news.name }) : news.name;
                level.text = news.level.ToString();
            }
            
            if (news.subtype==2)
            {
                content.text = OTManager.Get("vs_name", new string[] { news.name, news.nametwo, news.content });
            }
            else
            {
                content.text = news.content;
            }

            //背景
            bg.height = content.height + _bgOffset; //线条地点
            line.transform.localPosition = new Vector3(line.transform.localPosition.x, -content.height, line.transform.localPosition.z);

            //for time
            int dis = (int)TimeManager.instance.GetTimeInterval(news.time);

            if (dis / 60 < 1)
            {
                time.text = OTManager.Get("chat_time1");
            }
            else if (dis / 3600 < 1)
            {
                time.text = OTManager.Get("chat_time2", new string[] { (dis / 60).ToString() });
            }
            else if (dis / (3600 * 24) < 1)
            {
                time.text = OTManager.Get("chat_time3", new string[] { (dis / 3600).ToString() });
            }
            else if (dis / (3600 * 24 * 365) < 1)
            {
                time.text = OTManager.Get("chat_time4", new string[] { (dis / (3600 * 24)).ToString() });
            }

        }
    }

    private void _ShowPlayerInfo(bool show)
    {
        level.gameObject.SetActive(show);
        imgItem.gameObject.SetActive(show);
        imgLevelBg.gameObject.SetActive(show);
        imgHeroFrame.gameObject.SetActive(show);
    }

    /// <summary>
    /// Removes the handlers added in Start and drops the message reference.
    /// </summary>
    void OnDestroy()
    {
        Pool.GetComponent<UIEventListener>(gameObject).onClick -= _OnClickRead;
        Pool.GetComponent<UIEventListener>(imgItem.gameObject).onClick -= _OnClickPlayerIcon;
        Pool.GetComponent<UIEventListener>(name.gameObject).onClick -= _OnClickPlayerName;
        _data = null;
    }

    /// <summary>
    /// realPos = clipOffset.y − item y − 18. The row counts as visible when realPos is strictly
    /// between 0 and the clip height, and the height is subtracted first when isWebChatMax is set.
    /// For example, offset 0, item y −100 and height 400 give 82, which is visible.
    /// </summary>
    private bool _CheckInScrollView()
    {
        if (_thisPanel == null)
        {
            return false;
        }
        Vector3 viewPortOffset = _thisPanel.clipOffset;
        float viewPortHeight = _thisPanel.baseClipRegion.w;
        float realPos = viewPortOffset.y - transform.localPosition.y - 18f;
        if (_proxy.isWebChatMax)
        {
            realPos -= viewPortHeight;
        }
        return realPos > 0 && realPos < viewPortHeight;
    }
}
