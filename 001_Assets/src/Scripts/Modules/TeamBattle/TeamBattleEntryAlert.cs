/*
 * Secondary menu that officers open on a chapter that already has a server record, offering enter
 * and reset. The caller must pass the row data through `UpdateContent` first; that only stores it,
 * and both button handlers do nothing while it is null. Enter repeats the level check and request
 * used for ordinary members. Reset asks for confirmation and then sends the open message with type
 * 2. Both successful paths recycle the panel.
 */
using Basic.Managers;
using UnityEngine;

public class TeamBattleEntryAlert : Panel
{
    public UIButton btnEnter;
    public UIButton btnReset;

    private TeamBattleEntryItemData _data;

    public TeamBattleEntryAlert() { }

    protected override void _PreStart()
    {
        hasMask = true;
    }

    protected override void _Init()
    {
        _InitReference();
        _InitListener();
    }

    void _InitReference()
    {
        // These public fields are reassigned from child lookups at init, so any value set on them
        // beforehand is replaced.
        btnEnter = UIUtil.GetChildByName<UIButton>(gameObject, "btnEnter");
        btnReset = UIUtil.GetChildByName<UIButton>(gameObject, "btnReset");
    }

    void _InitListener()
    {
        Pool.GetComponent<UIEventListener>(btnEnter).onClick += _OnClickBtnEnter;
        Pool.GetComponent<UIEventListener>(btnReset).onClick += _OnClickBtnReset;
        Pool.GetComponent<UIEventListener>(Mask).onClick += _Close;
    }

    protected override void _Dispose()
    {
        Pool.GetComponent<UIEventListener>(btnEnter).onClick -= _OnClickBtnEnter;
        Pool.GetComponent<UIEventListener>(btnReset).onClick -= _OnClickBtnReset;
        Pool.GetComponent<UIEventListener>(Mask).onClick -= _Close;
    }

    void _OnClickBtnEnter(GameObject go)
    {
        Audio.PlayClickOk();

        //检测等级
        if (_data != null)
        {
            Config.BookChapter config = BookManager.instance.FindChapter(DotaType.TeamCopy, _data.chapterId);
            // A failed level check leaves the menu open so the player sees the hint over it.
            if (PlayerManager.me.playerLevel < config.chapter.levelLimit)
            {
                Hint.Show(OTManager.Get("team_copy_lv_is_too_low", config.chapter.levelLimit.ToString()));
            }else
            {
                BookManager.instance.currentTeamChapterId = _data.chapterId;
                BookManager.instance.showPanelAfterGetData = true;
                ProtocolManager.Send(30301, null);
                Pool.Recycle(gameObject);
            }
        }
    }

    void _DoReset()
    {
        // Reads `_data` without a null check; it is only reached from the confirm callback, and
        // that callback is registered only after the reset handler has checked `_data`.
        ProtocolManager.Send(30304, new NetProtocol.OpenTeamCopyUp
        {
            chapterId = _data.chapterId,
            type = 2
        });
        Pool.Recycle(gameObject);
    }

    void _OnClickBtnReset(GameObject go)
    {
        Audio.PlayClickOk();
        if (_data != null)
        {
            //调用警告框
            Config.BookChapter config = BookManager.instance.FindChapter(DotaType.TeamCopy, _data.chapterId);
            Alert alert = Pool.GetUI<Alert>("GUI_Alert");
            // Progress on the 0–10000 scale is divided by 100 and shown with two decimals, so 5000
            // becomes "50.00"; this relies on `teamCopyData` being set, which holds when the menu
            // is opened from a row with a record.
            string content = OTManager.Get("team_copy_reset_warning", 
                (_data.teamCopyData.process/100f).ToString("#0.00"),
                config.chapter.tpl.open_cost.ToString(),
                GuildManager.instance.guildData.active.ToString());
            alert.SetAlertInfo(content, _DoReset, null);
        }
    }

    void _Close(GameObject go)
    {
        Pool.Recycle(gameObject);
    }

    public void UpdateContent(TeamBattleEntryItemData data)
    {
        // Stores the data without redrawing anything; the buttons read it when clicked.
        _data = data;
    }
}
