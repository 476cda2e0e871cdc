/*
 * Drives one row of the guild team-battle entry list, where each row stands for one team copy
 * chapter. Setting `data` redraws the row from the chapter config and the row's server record.
 * Clicks on the enter button or the boss icon then act on that same `data`. What a click does
 * depends on whether the chapter has a server record and whether the local player holds an elite
 * or president office: such officers open, enter or reset the chapter, and everyone else only
 * enters it after a level check.
 */
using Basic.Managers;
using UnityEngine;

public class TeamBattleEntryItem : MonoBehaviour,IAsynPhalanxItem<TeamBattleEntryItemData>
{
    /// <summary>
    /// Looks up the layout component lazily on first use and caches it, so the widget properties
    /// below can be read before or after Start.
    /// </summary>
    Layout_TeamBattleEntryItem _layout
    {
        get
        {
            if (_mLayout == null)
            {
                _mLayout = GetComponent<Layout_TeamBattleEntryItem>(); 
            }
            return _mLayout;
        }
    }
    Layout_TeamBattleEntryItem _mLayout;
    TeamBattleEntryItemData _data;

    public UIButton btnEnter { get { return _layout.btnEnter; } }
    public UISprite imgIcon { get { return _layout.imgIcon; } }
    public UISprite imgIconFrame { get { return _layout.imgIconFrame; } }
    public UILabel txtBattleRemand { get { return _layout.txtBattleRemand; } }
    public UILabel txtBattleName { get { return _layout.txtBattleName; } }
    public ProgressAnimationPlayer mySlider { get { return _layout.mySlider; } }
    public GameObject goStatus { get { return _layout.goStatus; } }
    public UILabel txtEnter { get { return _layout.txtEnter; } }
    public UISprite imgDisableBG { get { return _layout.imgDisableBG; } }
    public UILabel txtProgress { get { return _layout.txtProgress; } }
    public UISprite imgProgressBG { get { return _layout.imgProgressBG; } }
    public UILabel txtActiveCost { get { return _layout.txtActiveCost; } }
    public UILabel txtRewardAmount { get { return _layout.txtRewardAmount; } }

    public TeamBattleEntryItemData data
    {
        get
        {
            return _data;
        }
        set
        {
            // Compares references only, so assigning the same instance again does not redraw the
            // row, even if its fields were changed in place.
            if (_data != value)
            {
                _data = value;
                _UpdateContent();
            }
        }
    }

    /// <summary>
    /// Hooks both click handlers once, after the layout is available; each later click reads
    /// whatever `data` holds at that moment.
    /// </summary>
    void Start()
    {
        Pool.GetComponent<UIEventListener>(btnEnter).onClick += _OnClickEnter;
        Pool.GetComponent<UIEventListener>(imgIcon).onClick += _OnClickImgIcon;
    }

    void Destroy()
    {
        Pool.GetComponent<UIEventListener>(btnEnter).onClick -= _OnClickEnter;
        Pool.GetComponent<UIEventListener>(imgIcon).onClick -= _OnClickImgIcon;
    }

    void _OnClickEnter(GameObject go)
    {
        Audio.PlayClickOk();
        // A null record means the chapter has not been opened for the guild yet; only officers get
        // an action here, and `_UpdateContent` has already hidden the button unless the chapter is
        // also openable.
        if (data.teamCopyData == null)
        {
            //开启
            if (_HasSuperRight())
            {
                Config.BookChapter config = BookManager.instance.FindChapter(DotaType.TeamCopy, data.chapterId);
                // The warning text is filled with the open cost, the chapter template id modulo
                // 100 (1203 gives 3) and the guild's current active value; the open request goes
                // out only when the alert's confirm callback runs.
                string content = OTManager.Get("team_copy_open_warning", config.chapter.tpl.open_cost.ToString(), (config.chapter.tplID % 100).ToString(),GuildManager.instance.guildData.active.ToString());
                Alert alert = Pool.GetUI<Alert>("GUI_Alert");
                alert.SetAlertInfo(content, () =>
                    {
                        // Type 1 marks this as an open request; the reset path in
                        // TeamBattleEntryAlert sends the same message with type 2.
                        ProtocolManager.Send(30304, new NetProtocol.OpenTeamCopyUp
                        {
                            chapterId = data.chapterId,
                            type = 1
                        });
                    }, null);
            }
        }
        else
        {
            // Officers get the secondary menu with enter and reset, so `data` is handed to the
            // alert before it is used there.
            if (_HasSuperRight())
            {
                //弹出二级菜单
                TeamBattleEntryAlert alert = Pool.GetUI<TeamBattleEntryAlert>("GUI_TeamBattleEntryAlert");
                alert.UpdateContent(data);
            }else
            {
                //验证等级
                Config.BookChapter config = BookManager.instance.FindChapter(DotaType.TeamCopy, data.chapterId);
                // Members below the chapter level limit get a hint and no request is sent.
                if (PlayerManager.me.playerLevel < config.chapter.levelLimit)
                {
                    Hint.Show(OTManager.Get("team_copy_lv_is_too_low", config.chapter.levelLimit.ToString()));
                }else
                {
                    // The chapter id and the show flag are stored on BookManager before the
                    // request goes out, in the same order as the enter path in
                    // TeamBattleEntryAlert.
                    BookManager.instance.currentTeamChapterId = data.chapterId;
                    BookManager.instance.showPanelAfterGetData = true;
                    ProtocolManager.Send(30301, null);
                }
            }
        }
    }

    void _UpdateContent()
    {
        // Every optional widget is put back to a default first, so nothing shown for an earlier
        // `data` lingers when the row is redrawn.
        _Enable(true);
        //状态
        txtActiveCost.gameObject.SetActive(false);
        txtBattleRemand.gameObject.SetActive(false);
        txtRewardAmount.gameObject.SetActive(false);
        mySlider.gameObject.SetActive(false);
        goStatus.gameObject.SetActive(false);
        //内容
        Config.BookChapter config = BookManager.instance.FindChapter(DotaType.TeamCopy, data.chapterId);
        // The sprite name comes from the chapter template's boss icon value turned into a string.
        imgIcon.spriteName = config.chapter.tpl.bossIcon.ToString();
        txtBattleName.text = config.chapter.name;
        if (data.teamCopyData != null)
        {
            //有这章
            mySlider.gameObject.SetActive(true);
            if (_HasSuperRight())
            {
                txtEnter.text = OTManager.Get("team_copy_mult_choose");
            }else
            {
                txtEnter.text = OTManager.Get("team_copy_enter");
            }
            // Progress is on a 0–10000 scale: a process of 5000 sets the slider to 0.5 and is
            // passed to the percent formatter unchanged.
            mySlider.SetValue(data.teamCopyData.process / 10000f, 0f);
            txtProgress.text = TextUtil.NumberToPercentString(data.teamCopyData.process);
            // The countdown label and its text are only shown while time remains; at zero or below
            // the label stays hidden.
            int second = data.teamCopyData.remaindSecond;
            if (second > 0)
            {
                _ShowTime(second);
            }
            txtBattleRemand.gameObject.SetActive(second > 0);
            // The extra reward amount appears only at exactly full progress, 10000.
            txtRewardAmount.gameObject.SetActive(data.teamCopyData.process == 10000);
            if (txtRewardAmount.gameObject.activeSelf)
            {
                txtRewardAmount.text = config.chapter.tpl.cross_ext_reward.ToString();
            }
            // The status marker is shown for any status value other than 1.
            goStatus.gameObject.SetActive(data.teamCopyData.status != 1);
        }
        else
        {
            //没有这章
            txtProgress.text = OTManager.Get("team_copy_not_open");
            // An unopened chapter shows its open cost and an open button only to officers and only
            // when the previous chapter allows it; in every other case the row is greyed out with
            // no button.
            if (_HasSuperRight() && data.canOpen)
            {
                txtActiveCost.gameObject.SetActive(true);
                txtActiveCost.text = config.chapter.tpl.open_cost.ToString();
                txtEnter.text = OTManager.Get("team_copy_open");
            }else
            {
                _Enable(false);
            }
        }
    }

    void _Enable(bool able)
    {
        // Switches between the enabled look (button shown) and the disabled look (background
        // shown, button hidden); the two are never shown together.
        if (able)
        {
            imgDisableBG.gameObject.SetActive(false);
            btnEnter.gameObject.SetActive(true);
        }else
        {
            imgDisableBG.gameObject.SetActive(true);
            btnEnter.gameObject.SetActive(false);
        }
    }

    bool _HasSuperRight()
    {
        // Only the elite and president offices count; every other office value gets member
        // behaviour.
        return GuildManager.instance.oneselfData.office == (int) OfficeType.ELite ||
               GuildManager.instance.oneselfData.office == (int) OfficeType.President;
    }

    void _ShowTime(int seconds)
    {
        int[] tmpArray = TimeManager.instance.CalculateCountDown(seconds);
        // When the first two countdown entries are both zero, the within-one-hour text is used;
        // otherwise they fill the day and hour slots, so a result starting [1, 5] gives day 1,
        // hour 5. The reward suffix is appended in both cases.
        if (tmpArray[0] == 0 && tmpArray[1] == 0)
        {
            txtBattleRemand.text = OTManager.Get("time_format_whitin_one_hour") + OTManager.Get("team_copy_ext_reward_postfix");
        }else
        {
            txtBattleRemand.text = OTManager.Get("time_format_day_and_hour", tmpArray[0].ToString(), tmpArray[1].ToString()) + OTManager.Get("team_copy_ext_reward_postfix");
        }
    }

    void _OnClickImgIcon(GameObject go)
    {
        // Tapping the boss icon opens the drop list for this row's chapter.
        TeamBattleDropListPanel panel = Pool.GetUI<TeamBattleDropListPanel>("GUI_TeamBattleDropListPanel");
        panel.UpdateContent(data);
    }
}
