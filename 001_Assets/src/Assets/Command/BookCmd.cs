/*
 * PureMVC commands that turn book-navigation notifications into calls on the registered BookProxy.
 * Each command looks up the proxy by BookProxy.NAME every time it runs. It then switches on a
 * string from the notification, so the body must have the shape its case expects: a BookChapter or
 * BookTurn for content jumps, nothing for paging, and an object array or int for turn and PvE
 * jumps.
 */
using UnityEngine;
using PureMVC.Patterns;
using PureMVC.Interfaces;
using NetProtocol;
using Basic.Managers;
using Config;

public class CmdGotoContent : SimpleCommand
{
    public override void Execute(INotification notification)
    {
        BookProxy proxy = Facade.RetrieveProxy(BookProxy.NAME) as BookProxy;
        // Switches on notification.Type rather than Name. A body of the wrong class reaches the
        // proxy as null through the as-casts, and an unmatched type does nothing.
        switch (notification.Type)
        {
            case "BOOK_GOTO_CHAPTER_FIRST":
                {
                    proxy.GotoChapterFirstTurn(notification.Body as Config.BookChapter);
                }
                break;
            case "BOOK_GOTO_CHAPTER_TURN":
                {
                    proxy.GotoChapterCurrentTurn(notification.Body as Config.BookChapter);
                }
                break;
            case "BOOK_GOTO_CHAPTER_FIXED":
                {
                    proxy.GotoTurn(notification.Body as Config.BookTurn);
                }
                break;
            default:
                break;
        }
    }
}
public class CmdPageBook : SimpleCommand
{
    public override void Execute(INotification notification)
    {
        BookProxy proxy = Facade.RetrieveProxy(BookProxy.NAME) as BookProxy;
        switch (notification.Name)
        {
            case "GET_NEXT_CHAPTER":
                proxy.PageNext();
                break;
            case "GET_PRE_CHAPTER":
                proxy.PagePre();
                break;
            default:
                break;
        }

    }
}
public class GotoTurn : SimpleCommand
{
    public override void Execute(INotification notification)
    {
        BookProxy proxy = Facade.RetrieveProxy(BookProxy.NAME) as BookProxy;
        // Both cases need a body; with none, the command does nothing.
        if (notification.Body != null)
            switch (notification.Name)
            {
                case "GOTO_TURN_CONTENT":
                    // The body is expected as {turnId, IsShowAgain callback}. The turn opens with
                    // the show-again flag set, and proxy.type is then copied from that turn's
                    // configured type.
                    object[] pageInfo = (object[])notification.Body;
                    proxy.GotoTurn((int)pageInfo[0], true, false, (BattlePanel.IsShowAgain)pageInfo[1]);
                    proxy.type = BookManager.instance.GetBookTurn((int)pageInfo[0]).type;
                    break;
                case "TASK_GOTO_PVE":
                    UnityEngine.Debug.Log("TaskGoTo Pve");
                    // Maps the int body to a copy type: 1 gives Normal, 2 gives Elite, and any
                    // other value, such as 3, gives Activity.
                    if ((int)notification.Body == 1)
                    {
                        proxy.GotoCopy(DotaType.Normal);
                        proxy.type = DotaType.Normal;
                    }
                    else if ((int)notification.Body == 2)
                    {
                        proxy.GotoCopy(DotaType.Elite);
                        proxy.type = DotaType.Elite;
                    }
                    else
                    {
                        proxy.GotoCopy(DotaType.Activity);
                        proxy.type = DotaType.Activity;
                    }
                    break;
                default:
                    break;
            }
    }
}
