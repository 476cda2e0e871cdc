/*
 * Carries out a jump from the task panel to another game screen. The body is an object array whose
 * first element is an int array holding a Type value; the PVE cases also read a turn id string at
 * index 1 and a BattlePanel.IsShowAgain at index 2. Other panels are hidden and the target type is
 * recorded on TaskProxy before the switch opens the target. Where the target has requirements, the
 * switch first checks level limits and chapter progress.
 */
using Basic.Managers;
using Config;
using PureMVC.Interfaces;
using PureMVC.Patterns;

public class GotoCmd : SimpleCommand
{

    public override void Execute(INotification notification)
    {
        TaskProxy proxy = Facade.RetrieveProxy(TaskProxy.NAME) as TaskProxy;

        object[] parameters = notification.Body as object[];
        int[] param = parameters[0] as int[];
        // Both steps run before the switch, so even an unknown Type value closes the listed panels
        // and is stored as startType, then falls to the default case and opens nothing.
        _CloseAllPanels((Type)param[0]);
        _SetGotoType(proxy, ((Type)param[0]));

        switch ((Type)param[0])
        {
            case Type.Turn:
                BookModule.EnterIn();
                SendNotification("GOTO_TURN_CONTENT");
                break;
            case Type.CommonPve:
                // The turn id arrives as a string and is parsed with int.Parse, which throws on
                // text that is not a number.
                BookTurn turn = BookManager.instance.GetBookTurn(int.Parse(parameters[1] as string));
                if (turn != null)
                {
                    // A found turn opens only when the turn before it is passed and the player
                    // reaches the chapter level limit; otherwise a hint names the limit or says
                    // the copy is not activated.
                    if (BookManager.instance.IsPreTurnPassed(turn))
                    {
                        if (PlayerManager.me.playerLevel < turn.chapter.chapter.levelLimit)
                        {
                            Hint.Show(OTManager.Get("open_limit", turn.chapter.chapter.levelLimit.ToString()));
                        }
                        else
                        {
                            SendNotification("HIDE_TASK_PANEL");
                            BookModule.EnterIn();
                            SendNotification("GOTO_TURN_CONTENT", new object[] { int.Parse(parameters[1] as string), (BattlePanel.IsShowAgain)parameters[2] });
                        }
                    }
                    else
                    {
                        Hint.Show(OTManager.Get("hint_copy_not_activated"));
                    }
                }
                else
                {
                    // With no matching turn, the task panel closes and the normal PVE list opens
                    // instead.
                    SendNotification("HIDE_TASK_PANEL");
                    BookModule.EnterIn();
                    SendNotification("TASK_GOTO_PVE", DotaType.Normal);
                }
                break;
            case Type.Guild:
                SendNotification("HIDE_TASK_PANEL");
                ModuleManager.instance.AddAdditionalModule(typeof(GuildModule));
                break;
            case Type.ElitePve:
                BookTurn eliteTurn = BookManager.instance.GetBookTurn(int.Parse(parameters[1] as string));
                if (eliteTurn != null)
                {
                    // Unlike the normal case, an elite turn needs to be marked passed itself as
                    // well as its predecessor.
                    if (BookManager.instance.IsTurnPassed(eliteTurn) && BookManager.instance.IsPreTurnPassed(eliteTurn))
                    {
                        if (PlayerManager.me.playerLevel < eliteTurn.chapter.chapter.levelLimit)
                        {
                            Hint.Show(OTManager.Get("open_limit", eliteTurn.chapter.chapter.levelLimit.ToString()));
                        }
                        else
                        {
                            SendNotification("HIDE_TASK_PANEL");
                            BookModule.EnterIn();
                            SendNotification("GOTO_TURN_CONTENT", new object[] { int.Parse(parameters[1] as string), (BattlePanel.IsShowAgain)parameters[2] });
                        }
                    }
                    else
                    {
                        Hint.Show(OTManager.Get("hint_copy_not_activated"));
                    }
                }
                else
                {
                    // With no matching elite turn, elite PVE opens only when the player meets the
                    // level limit of elite chapter 0 and the last turn of normal chapter 0 has at
                    // least one star; a missing turn record counts as no stars.
                    BookChapter bceChapter = BookManager.instance.GetChapter(DotaType.Elite, 0);
                    BookChapter bcnChapter = BookManager.instance.GetChapter(DotaType.Normal, 0);
                    if (bceChapter.chapter.levelLimit > PlayerManager.me.playerLevel)
                    {
                        Hint.Show(OTManager.Get("copy_open_limit", bceChapter.chapter.levelLimit.ToString()));

                    }
                    else
                    {
                        NetProtocol.Turn_data turn_data = (BookManager.instance.GetTurnData(bcnChapter.turns[bcnChapter.turns.Count - 1]));
                        if (turn_data == null || turn_data.star <= 0)
                        {
                            Hint.Show(OTManager.Get("copy_elite_not_open"));
                        }
                        else
                        {
                            SendNotification("HIDE_TASK_PANEL");
                            BookModule.EnterIn();
                            SendNotification("TASK_GOTO_PVE", DotaType.Elite);
                        }
                    }
                }
                break;
            case Type.Hero:
                SendNotification("HIDE_TASK_PANEL");
                SendNotification("SHOW_HERO_PANEL");
                break;
            case Type.Expedition:
                SendNotification("HIDE_TASK_PANEL");
                SendNotification("SHOW_EXPEDITION_PANEL");
                break;
            case Type.Gold:
                // Gold hides neither the task panel nor, through _CloseAllPanels, any other panel,
                // so the coin exchange panel is shown while the current panels stay in place.
                Facade.Instance.SendNotification("SHOW_DIAMOND_EXCHANGE_COIN_PANEL");
                break;
            case Type.Sports:
                SendNotification("HIDE_TASK_PANEL");
                SendNotification("SHOW_PVP_PANEL");
                break;
            case Type.Activity:
                SendNotification("HIDE_TASK_PANEL");
                SendNotification("SHOW_ACTIVITY_BATTLE_PANEL");
                break;
            case Type.Box:
                PlayerManager.instance.lotteryTag = true;
                SendNotification("HIDE_TASK_PANEL");
                SendNotification("SHOW_LOTTERY");
                break;
            case Type.Enchanting:
                SendNotification("HIDE_TASK_PANEL");
                SendNotification("SHOW_ENCHANTING_PANEL");
                break;
            case Type.GuildExpedition:
                // Guild expedition is gated on the player's level reaching
                // showGuildExpeditionLevel, and the task panel is not hidden in either branch.
                if (PlayerManager.me.playerLevel >= PlayerManager.instance.showGuildExpeditionLevel)
                {
                    PlayerManager.instance.activityTag = true;
                    Facade.Instance.SendNotification("SHOW_GUILD_EXPEDITION");              
                }
                else
                {
                    Hint.Show(OTManager.Get("prophesy_level_enter_limit", PlayerManager.instance.showGuildExpeditionLevel.ToString()));
                }

                break;
            default:
                break;
        }
    }

    // 进入某panel前，把对应的的panel关闭
    void _CloseAllPanels(Type type)
    {
        // Every type except Gold hides this same fixed set of panels before its case runs.
        if (type != Type.Gold)
        {
            SendNotification("HIDE_BATTLE_PANEL");
            SendNotification("HIDE_EXPEDITION_PANEL");
            SendNotification("HIDE_PVP_PANEL");
            SendNotification("HIDE_ACTIVITY_BATTLE_PANEL");
            SendNotification("HIDE_SEVENDAY_ACTIVITY_PANEL");
            SendNotification("HIDE_LOTTERY");
            SendNotification("HIDE_SHOP");
            SendNotification("HIDE_SUPER_SHOP_ENTRY_PANEL");
            SendNotification("HIDE_TEAM_BATTLE_ENTRY_PANEL");
            SendNotification("HIDE_GUILD_MAIN_VIEW");
        }
    }

    void _SetGotoType(TaskProxy proxy, Type type)
    {
        // Turn, CommonPve and ElitePve are all stored as Turn, so ExitPanel later matches any of
        // the three PVE jumps by comparing its body with the value 1.
        if (type == Type.Turn ||
            type == Type.CommonPve ||
            type == Type.ElitePve)
        {
            proxy.startType = Type.Turn;
        }
        else
        {
            proxy.startType = type;
        }
    }

    /// <summary>
    /// Values start at 1 and count up in order, so CommonPve is 2 and GuildExpedition is 12. The
    /// int sent in the body is cast straight to this enum and ExitPanel compares startType as an
    /// int, so reordering or inserting members changes what each number means.
    /// </summary>
    public enum Type
    {
        Turn = 1,
        CommonPve,
        Guild,
        ElitePve,
        Hero,
        Expedition,
        Gold,
        Sports,
        Activity,
        Box,
        Enchanting,
        GuildExpedition
    }
}
