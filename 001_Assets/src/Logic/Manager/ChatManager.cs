/*
 * Keeps recent chat messages in three caches, one each for guild, world and private chat, filled
 * by two server protocol callbacks. Init registers the handler for protocol 28002, which replaces
 * a whole cache, and for 28004, which pushes new messages onto the front of a cache. Clear removes
 * those handlers on logout. Every successful response ends by dispatching GET_MSG so views can
 * reread the caches. World messages flagged with a month card can also raise a horn notice.
 */
using NetProtocol;
using System;
using System.Collections.Generic;
using Basic.Net.Protocol;
using Basic.Managers;
using Basic.Protocol;
using UnityEngine;

public class ChatManager : IManager
{
    //           聊天类型（1帮派，2世界，3私聊）  
    public const int GUILD_CHAT = 1;
    public const int WORLD_CHAT = 2;
    public const int PRIVATE_CHAT = 3;
    public const int MAX_CHAT_COUNT = 30;   //聊天内容最大缓存数量

    /// <summary>
    /// 收到消息
    /// </summary>
    public const string GET_MSG = "GET_MSG";

    #region 数据
    /// <summary>
    /// Returns the live list rather than a copy, so callers see later inserts and removals.
    /// </summary>
    public List<Get_msgDown> newsGuild { get { return _newsGuild; } }
    private List<Get_msgDown> _newsGuild = new List<Get_msgDown>();

    public List<Get_msgDown> newsWorld { get { return _newsWorld; } }
    private List<Get_msgDown> _newsWorld = new List<Get_msgDown>();

    public List<Get_msgDown> newPrivate { get { return _newsPrivate; } }
    private List<Get_msgDown> _newsPrivate = new List<Get_msgDown>();

    /// <summary>
    /// Set from chatTimes on every successful full-list response and reset to zero by Init.
    /// </summary>
    private int _iChatTimes;                                            //玩家已经说话的数量
    public int ChatTimes { set { _iChatTimes = value; } get { return _iChatTimes; } }
    #endregion

    #region 初始化
    /// <summary>
    /// The static initializer below runs this constructor while _instance is still null, so only
    /// later constructions throw.
    /// </summary>
    private ChatManager()
    {
        if (_instance != null)
            throw new UnityException("Error: Please use instance to get ChatManager.");
    }
    private static ChatManager _instance = new ChatManager();
    public static ChatManager instance { get { return _instance; } }
    #endregion

    #region 接口

    /// <summary>
    /// 当加载成功后就调用init把数据设置好。
    /// </summary>
    public void Init()
    {
        // Recreates the guild and world caches and zeroes the counter; the private cache is left
        // as it is.
        _newsGuild = new List<Get_msgDown>();
        _newsWorld = new List<Get_msgDown>();
        _iChatTimes = 0;

        ProtocolManager.AddListener<PtAction<Get_msg_list>>(28002, _OnGetNews);      //获取全部信息
        ProtocolManager.AddListener<PtAction<Get_msgDown[]>>(28004, _UpdateNews);    //获取最近信息
    }

    /// <summary>
    /// 当角色登出后调用清除方法
    /// </summary>
    public void Clear()
    {
        // Removes the same handlers Init added, so Init and Clear are meant to be called in pairs.
        ProtocolManager.RemoveListener<PtAction<Get_msg_list>>(28002, _OnGetNews);      //获取全部信息
        ProtocolManager.RemoveListener<PtAction<Get_msgDown[]>>(28004, _UpdateNews);    //获取最近信息
    }
    #endregion

    #region 内部方法

    /// <summary>
    /// 获取所有信息回调
    /// </summary>
    private void _OnGetNews(int errCode, Get_msg_list down = null)
    {
        if (errCode == 0)
        {
            _iChatTimes = down.chatTimes;
            if (down.chatList.Length > 0)
            {
                // Sorts by time descending, so index 0 holds the newest message.
                Array.Sort(down.chatList, (Get_msgDown d1, Get_msgDown d2) =>
                {
                    if (d1.time < d2.time) return 1;
                    if (d1.time > d2.time) return -1;
                    return 0;
                });
                // The whole list goes into one cache, chosen by the newest message's type; an
                // unknown type leaves every cache unchanged. MAX_CHAT_COUNT is not applied on this
                // path.
                switch (down.chatList[0].type)
                {
                    case GUILD_CHAT:
                        _newsGuild.Clear();
                        _newsGuild.AddRange(down.chatList);
                        break;
                    case WORLD_CHAT:
                        _newsWorld.Clear();
                        _newsWorld.AddRange(down.chatList);
                        break;
                    case PRIVATE_CHAT:
                        _newsPrivate.Clear();
                        _newsPrivate.AddRange(down.chatList);
                        break;
                    default:
                        break;
                }
            }

            //事件分发            
            EventManager.instance.DispatchEvent(instance, GET_MSG);
        }
    }
    /// <summary>
    /// Returns true when bit Pos, counted from 1, is clear in Num. Example: Pos 4 gives mask 8; Num
    /// 5 (0101) yields true, Num 12 (1100) yields false.
    /// </summary>
    private bool _GetBitValue(int Pos, int Num)
    {
        Int32 bit = (1 << (Pos - 1));
        return (bit & Num) == 0;
    }
    /// <summary>
    /// 获取最近聊天回调
    /// </summary>
    private void _UpdateNews(int errCode, Get_msgDown[] down = null)
    {
        // A failed response changes nothing and dispatches no event; a successful one dispatches
        // GET_MSG even when down is null.
        if (errCode == 0)
        {
            if (down!=null)
            {
                // Sorts newest first, as in the full-list handler.
                Array.Sort(down, (Get_msgDown d1, Get_msgDown d2) =>
            {
                if (d1.time < d2.time) return 1;
                if (d1.time > d2.time) return -1;
                return 0;
            });
            }
            
            if (down != null)
            {
                for (int i = 0; i < down.Length; i++)
                {
                    switch (down[i].type)
                    {
                        case GUILD_CHAT:
                            // At the cap, the entry at the end is dropped before the new one goes
                            // to the front, so an insert here never grows a cache that is already
                            // at MAX_CHAT_COUNT or more.
                            if (_newsGuild.Count >= MAX_CHAT_COUNT)
                                _newsGuild.RemoveAt(_newsGuild.Count - 1);
                            _newsGuild.Insert(0, down[i]);
                            break;
                        case WORLD_CHAT:
                            if (_newsWorld.Count >= MAX_CHAT_COUNT)
                                _newsWorld.RemoveAt(_newsWorld.Count - 1);
                            _newsWorld.Insert(0, down[i]);
                            // A month-card world message becomes a horn notice only when bit 4 of
                            // the player's jpushFlag is clear; the text is the gui_monthcard
                            // string filled with the sender name and the content.
                            if ((down[i].monthCard == 1) && _GetBitValue(4, PlayerManager.me.jpushFlag))
                            {
                                //公告消息
                                string param = OTManager.Get("gui_monthcard", new string[] { down[i].name, down[i].content });

                                EventManager.Dispatch(HornManager.instance, "ADD_NOTICE", new object[] { param });
                            }
                            break;
                        case PRIVATE_CHAT:
                            if (_newsPrivate.Count >= MAX_CHAT_COUNT)
                                _newsPrivate.RemoveAt(_newsPrivate.Count - 1);
                            _newsPrivate.Insert(0, down[i]);
                            break;
                        default:
                            break;
                    }
                }
            }
         

            //事件分发
            EventManager.instance.DispatchEvent(instance, GET_MSG);
        }
    }
    #endregion
}
