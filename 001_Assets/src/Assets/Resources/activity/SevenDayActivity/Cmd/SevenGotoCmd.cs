/*
 * Handles jump requests from the seven-day activity. The notification body is an object array
 * whose first item is a Type value; for the PVE targets the second item is a numeric turn id
 * string and the third a BattlePanel.IsShowAgain value. The chosen Type is first stored on
 * SevenDayActivityProxy.startType, which SevenExitPanel later compares against to reopen the
 * activity panel. Each case then checks level or progress and shows a hint on failure; otherwise
 * it usually hides the activity panel and sends the notification for the target screen.
 */
using PureMVC.Patterns;
using PureMVC.Interfaces;
using Config;
using Basic.Managers;

public class SevenGotoCmd : SimpleCommand
{
    /// <summary>
    /// Values arrive as an int in param[0] and are cast directly, so an int outside 1 to 14 is
    /// still stored on the proxy but falls to the default case and does nothing else.
    /// </summary>
    public enum Type
    {
        Turn = 1,
        CommonPve = 2,
        Guild = 3,
        ElitePve = 4,
        Hero = 5,
        Expedition = 6,
        Gold = 7,
        Sports = 8,
        Activity = 9,
        Box = 10,
        Enchanting = 11,
        GuildExpedition = 12,
        Recharge = 13,
        ChatView = 14
    }

    public override void Execute(INotification notification)
    {
        var proxy = Facade.RetrieveProxy(SevenDayActivityProxy.NAME) as SevenDayActivityProxy;
        object[] param = notification.Body as object[];
        var type = (int)param[0];
        // Recorded before any checks, so the proxy keeps this type even when a hint blocks the
        // jump.
        _SetGotoType(proxy, (Type)type);

        switch ((Type)type)
        {
            // Calls BookModule.EnterIn with false, unlike the PVE branches, and leaves the
            // activity panel open.
            case Type.Turn:
                BookModule.EnterIn(false);
                SendNotification("GOTO_TURN_CONTENT");
                break;
            case Type.CommonPve:                
                Config.BookTurn turn = null;
                if (turn != null)
                {
                    if (BookManager.instance.IsPreTurnPassed(turn))
                    {
                        if (PlayerManager.me.playerLevel < turn.chapter.chapter.levelLimit)
                        {
                            Hint.Show(OTManager.Get("open_limit", turn.chapter.chapter.levelLimit.ToString()));
                        }
                        else
                        {
                            SendNotification("HIDE_SEVENDAY_ACTIVITY_PANEL");
                            BookModule.EnterIn(true);
                            SendNotification("GOTO_TURN_CONTENT", new object[] { int.Parse(param[1] as string), (BattlePanel.IsShowAgain)param[2] });
                        }
                    }
                    else
                    {
                        Hint.Show(OTManager.Get("hint_copy_not_activated"));
                    }
                }
                else
                {
                    // Opens normal PVE through TASK_GOTO_PVE after hiding the activity panel and
                    // entering the book module.
                    SendNotification("HIDE_SEVENDAY_ACTIVITY_PANEL");
                    BookModule.EnterIn(true);
                    SendNotification("TASK_GOTO_PVE", DotaType.Normal);
                }
                break;
            case Type.Guild:
                if (_CheckOpenLevel(PlayerManager.instance.showGuildLevel))
                {
                    SendNotification("HIDE_SEVENDAY_ACTIVITY_PANEL");
                    ModuleManager.instance.AddAdditionalModule(typeof(GuildModule), null);
                }               
                break;
            case Type.ElitePve:
                // param[1] must parse as an int; int.Parse throws for a null or non-numeric
                // string.
                Config.BookTurn turn1 = BookManager.instance.GetBookTurn(int.Parse(param[1] as string));
                if (turn1 != null)
                {
                    // A known turn needs both itself and its preceding turn passed, and then the
                    // chapter level limit; only then does it jump straight to that turn, passing
                    // param[2] along.
                    if (BookManager.instance.IsTurnPassed(turn1) && BookManager.instance.IsPreTurnPassed(turn1))
                    {
                        if (PlayerManager.me.playerLevel < turn1.chapter.chapter.levelLimit)
                        {
                            Hint.Show(OTManager.Get("open_limit", turn1.chapter.chapter.levelLimit.ToString()));
                        }
                        else
                        {
                            SendNotification("HIDE_SEVENDAY_ACTIVITY_PANEL");
                            BookModule.EnterIn(true);
                            SendNotification("GOTO_TURN_CONTENT", new object[] { int.Parse(param[1] as string), (BattlePanel.IsShowAgain)param[2] });
                        }
                    }
                    else
                    {
                        Hint.Show(OTManager.Get("hint_copy_not_activated"));
                    }
                }
                else
                {
                    // With no turn found, falls back to general elite entry: the first elite
                    // chapter's level limit must be met, and the last turn of the first normal
                    // chapter must have at least one star. Example: that turn at 0 stars or with
                    // no data shows "copy_elite_not_open" and returns.
                    Config.BookChapter chapter = BookManager.instance.GetChapter(DotaType.Elite, 0);
                    Config.BookChapter chapter1 = BookManager.instance.GetChapter(DotaType.Normal, 0);
                    if (chapter.chapter.levelLimit > PlayerManager.me.playerLevel)
                    {
                        Hint.Show(OTManager.Get("copy_open_limit", chapter.chapter.levelLimit.ToString()));
                        return;
                    }
                    var lastTurnData = BookManager.instance.GetTurnData(chapter1.turns[chapter1.turns.Count - 1]); 
                    if (lastTurnData == null || lastTurnData.star <= 0)
                    {
                        Hint.Show(OTManager.Get("copy_elite_not_open"));
                        return;
                    }
                    SendNotification("HIDE_SEVENDAY_ACTIVITY_PANEL");
                    BookModule.EnterIn(true);
                    SendNotification("TASK_GOTO_PVE", DotaType.Elite);
                }
                break;
            case Type.Hero:
                SendNotification("HIDE_SEVENDAY_ACTIVITY_PANEL");
                SendNotification("SHOW_HERO_PANEL");
                break;
            case Type.Expedition:
                if (_CheckOpenLevel(PlayerManager.instance.showExpeditionLevel))
                {
                    SendNotification("HIDE_SEVENDAY_ACTIVITY_PANEL");                    
                    SendNotification("SHOW_EXPEDITION_PANEL");
                }               
                break;
            // Opens the exchange panel on top of the activity panel without hiding it.
            case Type.Gold:
                Facade.SendNotification("SHOW_DIAMOND_EXCHANGE_COIN_PANEL");
                break;
            case Type.Sports:
                if (_CheckOpenLevel(PlayerManager.instance.showPvPLevel))
                {
                    SendNotification("HIDE_SEVENDAY_ACTIVITY_PANEL");                 
                    SendNotification("SHOW_PVP_PANEL");
                }          
                break;
            case Type.Activity:
                if (_CheckOpenLevel(PlayerManager.instance.showActivityBattleLevel))
                {
                    SendNotification("HIDE_SEVENDAY_ACTIVITY_PANEL");                    
                    SendNotification("SHOW_ACTIVITY_BATTLE_PANEL");
                }                
                break;
            case Type.Box:
                // Sets lotteryTag before showing the lottery screen.
                PlayerManager.instance.lotteryTag = true;
                SendNotification("HIDE_SEVENDAY_ACTIVITY_PANEL");                                                        
                SendNotification("SHOW_LOTTERY");
                break;
            case Type.Enchanting:
                if (_CheckOpenLevel(PlayerManager.instance.showEnchantingLevel))
                {
                    SendNotification("HIDE_SEVENDAY_ACTIVITY_PANEL");                   
                    SendNotification("SHOW_ENCHANTING_PANEL");
                }                
                break;
            case Type.GuildExpedition:
                // Uses its own level check, with a hint that includes the required level, and does
                // not hide the activity panel.
                if (PlayerManager.me.playerLevel >= PlayerManager.instance.showGuildExpeditionLevel)
                {                    
                    PlayerManager.instance.activityTag = true;
                    Facade.SendNotification("SHOW_GUILD_EXPEDITION");               
                }
                else
                {
                    Hint.Show(OTManager.Get("prophesy_level_enter_limit", PlayerManager.instance.showGuildExpeditionLevel.ToString()));
                }             
                break;
            case Type.Recharge:
                SendNotification("HIDE_SEVENDAY_ACTIVITY_PANEL");
                SendNotification("SHOW_DIAMONDSHOP");
                break;
            case Type.ChatView:
                SendNotification("HIDE_SEVENDAY_ACTIVITY_PANEL");
                // Raises SEVEN_VIEW_TO_CHAT as an event on NewActivityManager rather than as a
                // facade notification.
                EventManager.instance.DispatchEvent(NewActivityManager.instance, SevenDayActivityNotes.SEVEN_VIEW_TO_CHAT);
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// Sends hide notifications for eight panels, except when the type is Gold.
    /// </summary>
    void _CloseAllPanels(Type type)
    {
        if(type!= Type.Gold)
        {
            SendNotification("HIDE_BATTLE_PANEL");
            SendNotification("HIDE_EXPEDITION_PANEL");
            SendNotification("HIDE_PVP_PANEL");
            SendNotification("HIDE_ACTIVITY_BATTLE_PANEL");
            SendNotification("HIDE_LOTTERY");
            SendNotification("HIDE_SHOP");
            SendNotification("HIDE_SUPER_SHOP_ENTRY_PANEL");
            SendNotification("HIDE_GUILD_MAIN_VIEW");
        }       
    }

    void _SetGotoType(SevenDayActivityProxy proxy, Type type)
    {
        proxy.startType = type;
    }

    /// <summary>
    /// Passes when the player level is at least openLevel; otherwise shows a generic hint and
    /// returns false, leaving the activity panel open. Example: openLevel 20 fails at level 19 and
    /// passes at level 20.
    /// </summary>
    bool _CheckOpenLevel(int openLevel)
    {
        if(PlayerManager.me.playerLevel < openLevel)
        {
            Hint.Show(OTManager.Get("1600003"));
            return false;
        }
        return true;
    }
}
