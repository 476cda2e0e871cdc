/*
 * Draws one task row of the activity list from a SevenActivity, and handles its claim button.
 * Setting data calls _UpdateTask, which fills the task text, the progress text, the button look
 * and the reward icons. Clicking the button either requests the reward through "CLAIM_REWARDS",
 * with an optional confirmation dialog first, or sends "SEVEN_TASK_GOTO" and marks the proxy with
 * isStart = 1. Activity ids 2000003 and 2000029 follow their own progress display and claim rule.
 * That rule is repeated in _UpdateTask, _OnClickClaim and SevenDayPanel.UpdateActivity, so all
 * three must be changed together.
 */
using UnityEngine;
using Basic.Managers;
using System;
using PureMVC.Patterns;

public class SevenActivityItem : MonoBehaviour,IAsynPhalanxItem<SevenActivity>
{
    #region UI组件
    private Layout_SevenActivityItem _mLayout;
    private Layout_SevenActivityItem _layout
    {
        get
        {
            if (_mLayout == null) _mLayout = GetComponent<Layout_SevenActivityItem>();
            return _mLayout;
        }
    }
    public UIButton btnClaim { get { return _layout.btnClaim; } }
    public UILabel txtTask { get { return _layout.txtTask; } }
    public UILabel txtProgress { get { return _layout.txtProgress; } }
    public UILabel txtBtnClaim { get { return _layout.txtBtnClaim; } }
    public PhalanxBox rewards { get { return _layout.rewards; } }
    public UISprite imgMask { get { return _layout.img_Mask; } }
    #endregion

    /// <summary>
    /// The setter redraws on every non-null assignment, including when the same object is assigned
    /// again.
    /// </summary>
    public SevenActivity data
    {
        get
        {
            return _data;
        }
        set
        {
            if (value != _data)
            {
                _data = value;
            }
            if (_data != null)
                _UpdateTask(_data);
        }
    }

    private SevenActivity _data;
    private SevenDayActivityProxy _proxyr { get { return Facade.Instance.RetrieveProxy(SevenDayActivityProxy.NAME) as SevenDayActivityProxy; } }

    /// <summary>
    /// The handler is added in Start and removed in OnDestroy, once per item lifetime.
    /// </summary>
    void Start()
    {
        Pool.GetComponent<UIEventListener>(btnClaim).onClick += _OnClickClaim;
    }

    void OnDestroy()
    {
        Pool.GetComponent<UIEventListener>(btnClaim).onClick -= _OnClickClaim;
    }

    void _UpdateTask(SevenActivity goingActivity)
    {
        Activity activityConfig = NewActivityManager.instance.GetActivityCfg(goingActivity.activityId);
        // A picked tier hides the button and shows the mask overlay.
        if (goingActivity.isPicked)
        {
            btnClaim.gameObject.SetActive(false);
            imgMask.gameObject.SetActive(true);
            if(goingActivity.activityId == 2000003 || goingActivity.activityId == 2000029)
            {
                // These ids show progress plus one as an absolute value, with no target. For
                // example, a progress of 2 shows "3", and a progress of −4 shows "3".
                txtProgress.text = Math.Abs(goingActivity.currentProgress + 1).ToString();
                txtTask.text = string.Format(activityConfig.rewardsDesc, Math.Abs(goingActivity.reward.progress + 1));
            }
            else
            {
                // Shows "current / target" as absolute values. For example, a progress of 3 and a
                // target of 5 give "3 / 5".
                txtProgress.text = Math.Abs(goingActivity.currentProgress).ToString() + " / " + Math.Abs(goingActivity.reward.progress).ToString();
                txtTask.text = string.Format(activityConfig.rewardsDesc, Math.Abs(goingActivity.reward.progress));
            }
        }
        else
        {
            if(goingActivity.activityId == 2000003 || goingActivity.activityId == 2000029)
            {
                imgMask.gameObject.SetActive(false);
                txtTask.text = string.Format(activityConfig.rewardsDesc, Math.Abs(goingActivity.reward.progress + 1));
                // Zero progress stays "0". Any other value is shown plus one, as in the picked
                // case.
                if(Math.Abs(goingActivity.currentProgress) == 0)
                {
                    txtProgress.text = Math.Abs(goingActivity.currentProgress).ToString();
                }
                else
                {
                    txtProgress.text = Math.Abs(goingActivity.currentProgress + 1).ToString();
                }
                // For these ids a tier is claimable when 0 < |progress| ≤ |target|. With a target
                // of 5, a progress of 2 can be claimed, while a progress of 0 or 7 shows the go-to
                // button.
                if (Math.Abs(goingActivity.currentProgress) <= Math.Abs(goingActivity.reward.progress) && Math.Abs(goingActivity.currentProgress) != 0)
                {
                    btnClaim.gameObject.SetActive(true);
                    btnClaim.normalSprite = "an_lv_1";
                    btnClaim.pressedSprite = "an_lv_2";
                    txtBtnClaim.text = OTManager.Get("recevice");
                }
                else
                {
                    btnClaim.gameObject.SetActive(true);
                    btnClaim.normalSprite = "an_erji_1";
                    btnClaim.pressedSprite = "an_erji_2";
                    txtBtnClaim.text = OTManager.Get("goto");
                }
            }
            else
            {
                txtTask.text = string.Format(activityConfig.rewardsDesc, Math.Abs(goingActivity.reward.progress));
                imgMask.gameObject.SetActive(false);
                txtProgress.text = Math.Abs(goingActivity.currentProgress).ToString() + " / " + Math.Abs(goingActivity.reward.progress).ToString();
                // The usual rule is that a tier is claimable once |progress| ≥ |target|. For
                // example, 5 of 5 can be claimed and 4 of 5 shows the go-to button.
                if (Math.Abs(goingActivity.currentProgress) >= Math.Abs(goingActivity.reward.progress))
                {
                    btnClaim.gameObject.SetActive(true);
                    btnClaim.normalSprite = "an_lv_1";
                    btnClaim.pressedSprite = "an_lv_2";
                    txtBtnClaim.text = OTManager.Get("recevice");
                }
                else
                {
                    btnClaim.gameObject.SetActive(true);
                    btnClaim.normalSprite = "an_erji_1";
                    btnClaim.pressedSprite = "an_erji_2";
                    txtBtnClaim.text = OTManager.Get("goto");
                }
            }            
        }
        // The reward box is resized to the number of reward entries. Each of its items is then
        // filled from the entry at the same index.
        rewards.Reset(1, goingActivity.reward.items.Length, goingActivity.reward.items.Length);
        for (int i = 0; i < rewards.items.Count; i++)
        {
            Pool.GetComponent<NewActivityRewardItem>(rewards.items[i]).UpdateContent(goingActivity.reward.items[i]);
        }
    }

    /// <summary>
    /// Uses the same claim test as _UpdateTask, so the action always matches the button label that
    /// was shown.
    /// </summary>
    void _OnClickClaim(GameObject go)
    {
        Audio.PlayClickOk();
        if(data.activityId == 2000003 || data.activityId == 2000029)
        {
            if (Math.Abs(data.currentProgress) != 0 && Math.Abs(data.currentProgress) <= Math.Abs(data.reward.progress))
            {
                _GetRewards();
            }
            else
            {
                _GotoOtherView();
            }
        }
        else if (Math.Abs(data.currentProgress) >= Math.Abs(data.reward.progress))
        {
            _GetRewards();
        }
        else
        {
            _GotoOtherView();
        }
    }

    /// <summary>
    /// Always returns true. It is handed to the go-to target as a BattlePanel.IsShowAgain callback.
    /// </summary>
    private bool _isShow()
    {
        return true;
    }

    private void _GetRewards()
    {
        Activity activityConfig = NewActivityManager.instance.GetActivityCfg(data.activityId);
        // When ifShowTips is 0, the request is sent right away. Otherwise an Alert asks for
        // confirmation, and only its confirm callback sends the request. The body is [activityId,
        // tier progress threshold]; that threshold is the value SevenDayPanel looks for in
        // pickedRewards.
        if(activityConfig.ifShowTips == 0)
        {
            Facade.Instance.SendNotification("CLAIM_REWARDS", new int[] { activityConfig.activityId, data.reward.progress });
        }
        else
        {
            Alert alert = Pool.GetUI<Alert>("GUI_Alert", true);
            alert.isClickOKToClose = true;
            alert.SetAlertInfo(OTManager.Get("activity_confirm_to_buy_content"), delegate()
            {//点击确定回调
                // The callback reads data when the player confirms, not when the dialog opens. If
                // the row is given new data in between, the new tier's threshold is sent.
                Facade.Instance.SendNotification("CLAIM_REWARDS", new int[] { activityConfig.activityId, data.reward.progress });
            }, null);
        }
    }

    private void _GotoOtherView()
    {
        Activity activityConfig = NewActivityManager.instance.GetActivityCfg(data.activityId);
        object[] objs;
        // Go-to types 2 and 4 get a third element, the _isShow callback. All other types get just
        // the type and null.
        if(activityConfig.gotoType == 2 || activityConfig.gotoType == 4)
        {
            objs = new object[]{activityConfig.gotoType,null,new BattlePanel.IsShowAgain(_isShow)};
        }
        else
        {
            objs = new object[] { activityConfig.gotoType ,null};
        }
        Facade.Instance.SendNotification("SEVEN_TASK_GOTO", objs);
        // This makes ContentSelectControl restore the saved day and type, instead of the defaults,
        // the next time it is set up.
        _proxyr.isStart = 1;
    }
}
