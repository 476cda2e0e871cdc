/*
 * Sets up the book feature as a module. On start it registers BookProxy, BookMediator and the book
 * commands, and on dispose it removes each of those registrations by the same key. Unused
 * resources are unloaded at both start and dispose. EnterIn adds the module when it is absent, or
 * reads the current chapter when it is already present. In again mode it then sends
 * SHOW_BOOK_AGAIN with that chapter.
 */
using Basic.Consts;
using Basic.Managers.Helper;
using Basic.Managers;
using Config;
using PureMVC.Interfaces;
using PureMVC.Patterns;
using UnityEngine;

public class BookModule  : BaseModule
{
    public BookModule()
        : base(null)
    {
    }

    protected override void _Start()
    {
        Resources.UnloadUnusedAssets();

        facade.RegisterProxy(new BookProxy());
        facade.RegisterMediator(new BookMediator());
        // Three notes map to CmdPageBook, and TASK_GOTO_PVE and GOTO_TURN_CONTENT both map to
        // GotoTurn.
        facade.RegisterCommand(BookNotes.BOOK_PAGED, typeof(CmdPageBook));
        facade.RegisterCommand(BookNotes.GET_NEXT_CHAPTER, typeof(CmdPageBook));
        facade.RegisterCommand(BookNotes.GET_PRE_CHAPTER, typeof(CmdPageBook));
        facade.RegisterCommand(BookNotes.BOOK_GOTO_CONTENT, typeof(CmdGotoContent));
        facade.RegisterCommand(BookNotes.BOOK_ENTER_COPY_FIGHT, typeof(EnterCopyFightCmd));
        facade.RegisterCommand(DotaNotes.EXTERNAL_EXIT_DOTA, typeof(ExitCopyFightCmd));
        facade.RegisterCommand(BookNotes.BOOK_WIPE_COPY, typeof(WipeCopyCmd));
        facade.RegisterCommand(TaskNotes.TASK_GOTO_PVE, typeof(GotoTurn));
        facade.RegisterCommand(BookNotes.GOTO_TURN_CONTENT, typeof(GotoTurn));

        facade.RegisterCommand(BookNotes.BOOK_ENTER_TEAM_COPY_FIGHT, typeof(EnterTeamCopyFightCmd));
        facade.RegisterCommand(DotaNotes.EXIT_TEAM_COPY_FIGHT, typeof(ExitTeamCopyFightCmd));
    }

    protected override void _Dispose()
    {
        // Mirrors _Start: the mediator, the proxy and the same 11 command notes are removed.
        facade.RemoveMediator(BookMediator.NAME);
        facade.RemoveProxy(BookProxy.NAME);
        facade.RemoveCommand(BookNotes.BOOK_PAGED);
        facade.RemoveCommand(BookNotes.GET_NEXT_CHAPTER);
        facade.RemoveCommand(BookNotes.GET_PRE_CHAPTER);
        facade.RemoveCommand(BookNotes.BOOK_GOTO_CONTENT);
        facade.RemoveCommand(BookNotes.BOOK_ENTER_COPY_FIGHT);
        facade.RemoveCommand(DotaNotes.EXTERNAL_EXIT_DOTA);
        facade.RemoveCommand(BookNotes.BOOK_WIPE_COPY);
        facade.RemoveCommand(TaskNotes.TASK_GOTO_PVE);
        facade.RemoveCommand(BookNotes.GOTO_TURN_CONTENT);
        facade.RemoveCommand(BookNotes.BOOK_ENTER_TEAM_COPY_FIGHT);
        facade.RemoveCommand(DotaNotes.EXIT_TEAM_COPY_FIGHT);
        Resources.UnloadUnusedAssets();

    }


    public static void EnterIn(bool isAgainModel = false)
    {
        // The proxy is fetched before the module is added, so it is used only in the branch where
        // the module already exists.
        bool isAdditionalModule = ModuleManager.instance.ExistAdditionalModule(typeof(BookModule));

        BookChapter lastChapterId = null;

        BookProxy _bookProxy = facade.RetrieveProxy(BookProxy.NAME) as BookProxy;

        if (isAdditionalModule)
        {
            lastChapterId = _bookProxy.currentChapter;
        }
        else
        {
            ModuleManager.instance.AddAdditionalModule(typeof(BookModule), null);
        }


        if (isAgainModel)
        {
            // When the module was just added, lastChapterId is still null. The mediator then keeps
            // its stored chapter, which is null on a new mediator.
            facade.SendNotification(BookNotes.SHOW_BOOK_AGAIN, lastChapterId);
        }
    }
}
