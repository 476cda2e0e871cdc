/*
 * Drives the day tabs and activity-type buttons of the panel built from Layout_SevenDayPanel,
 * holding the chosen day index and type index in currentTypes. InitControlView must run first: it
 * picks a starting selection, creates the depth controller that the button refresh uses, and hooks
 * the click handlers. Each click updates currentTypes, redraws both button rows, copies the
 * selection into SevenDayActivityProxy and sends "UPDATE_SEVEN_ACTIVITY_PANEL" with the
 * currentTypes array as the body. Day tabs past the open-server day are grayed, and clicking one
 * shows a hint instead of selecting it.
 */
using System.Collections.Generic;
using UnityEngine;
using Basic.Managers;
using BytesProto;
using PureMVC.Patterns;

public class ContentSelectControl:MonoBehaviour
{
    #region UI组件
    private Layout_SevenDayPanel _mLayout;
    private Layout_SevenDayPanel _layout
    {
        get
        {
            if (_mLayout == null) _mLayout = GetComponent<Layout_SevenDayPanel>();
            return _mLayout;
        }
    }
    public List<UIButton> btnActivityNList { get { return _layout.btnActivityNList; } }
    public List<UISprite> imgActivityNList { get { return _layout.imgActivityNList; } }
    public List<UILabel> txtAcvityNameList { get { return _layout.txtAcvityNameList; } }

    public List<UIButton> btnDayList { get { return _layout.btnDayList; } }

    public List<UISprite> activityShow { get { return _layout.activityShow; } }
    public List<UISprite> dayShow { get { return _layout.dayShow; } }

    public List<UISprite> imgSelectList { get { return _layout.imgSelectList; } }
    #endregion

    private MutualDepthController _mutualDepthCtrl;
    private SevenDayActivityProxy _proxyr { get { return Facade.Instance.RetrieveProxy(SevenDayActivityProxy.NAME) as SevenDayActivityProxy; } }
    /// <summary>
    /// Element 0 is the zero-based day index and element 1 is the zero-based activity type index.
    /// This same array object is sent as the notification body and read by SevenDayPanel, so later
    /// changes to it are seen by anyone still holding it.
    /// </summary>
    public int[] currentTypes = new int[2];

    /// <summary>
    /// Holds the last selectable day index, capped at 6. Every tab index from 0 up to this value
    /// can be selected.
    /// </summary>
    private int openServerDay;

    private void _InitManager()
    {
        _mutualDepthCtrl = new MutualDepthController();

        if (btnActivityNList != null && imgActivityNList.Count > 0)
        {
            for (int i = 0; i < imgActivityNList.Count; i++)
            {
                _mutualDepthCtrl.Add(imgActivityNList[i], "an_xuanxiang_2", 2);
            }
        }
    }

    /// <summary>
    /// 初始化 控件
    /// </summary>
    public void InitControlView()
    {
        openServerDay = TimeManager.instance.OpenServerDay;
        // For example, an open-server day of 9 becomes 6, while a day of 3 stays 3.
        if (openServerDay > 6)
        {
            openServerDay = 6;
        }
        // A zero isStart means a fresh start, so the current open-server day and type 0 are
        // selected and written back to the proxy. SevenActivityItem sets isStart to 1 before
        // sending the player to another view, so on return the saved selection is restored
        // instead.
        if(_proxyr.isStart == 0)
        {
            currentTypes[0] = openServerDay;
            currentTypes[1] = 0;
            _proxyr.currentDayType = currentTypes[0];
            _proxyr.currentActivityType = 0;
        }
        else
        {
            currentTypes[0] = _proxyr.currentDayType;
            currentTypes[1] = _proxyr.currentActivityType;
        }
        // This must come before _UpdateActivityBtn, which calls Outline on the _mutualDepthCtrl
        // created here.
        _InitManager();//初始化
        _UpdateDayBtns();//领取红点
        _UpdateActivityBtn();//下方按钮告示牌
        for (int i = 0; i < btnActivityNList.Count; i++)
        {
            // Handlers are added on each call and removed only in OnDestroy, so this method should
            // run once per instance.
            Pool.GetComponent<UIEventListener>(btnActivityNList[i]).onClick += _OnClickBtnActivityN;
        }
        for(int i = 0; i < btnDayList.Count; i++)
        {
            Pool.GetComponent<UIEventListener>(btnDayList[i]).onClick += _OnClickBtnDays;
        }
    }

    void OnDestroy()
    {
        for (int i = 0; i < btnActivityNList.Count; i++)
        {
            Pool.GetComponent<UIEventListener>(btnActivityNList[i]).onClick -= _OnClickBtnActivityN;
        }
        for(int i = 0; i < btnDayList.Count; i++)
        {
            Pool.GetComponent<UIEventListener>(btnDayList[i]).onClick -= _OnClickBtnDays;
        }
    }

    private void _OnClickBtnActivityN(GameObject go)
    {
        Audio.PlayClickOk();
        UIButton btn = go.GetComponent<UIButton>();
        // The clicked button is matched to its index by reference. If no button matches, the type
        // selection stays as it was.
        for (int i = 0; i < btnActivityNList.Count; i++)
        {
            if (btnActivityNList[i] == btn)
            {
                currentTypes[1] = i;
                break;
            }
        }
        _UpdateActivityBtn();
        _UpdateDayBtns();
        _UpdateScrollView();
    }

    private void _OnClickBtnDays(GameObject go)
    {
        Audio.PlayClickOk();
        UIButton btn = go.GetComponent<UIButton>();
        for(int i = 0; i < btnDayList.Count; i++)
        {
            if(btnDayList[i] == btn)
            {
                // Example: with openServerDay 2, clicking index 5 shows the hint with "3" (5 − 2).
                // The selection stays unchanged, but the views below are still refreshed and the
                // notification is still sent.
                if(i <= openServerDay)
                {
                    currentTypes[0] = i;
                    
                }
                else
                {
                    Hint.Show(OTManager.Get("gui_tips_7_day",(i - openServerDay).ToString()));
                }
                break;
            }
        }
        _UpdateActivityBtn();
        _UpdateDayBtns();
        _UpdateScrollView();
    }

    private void _UpdateActivityBtn()
    {
        for (int i = 0; i < btnActivityNList.Count; i++)
        {
            if (i == currentTypes[1])
            {
                btnActivityNList[i].enabled = false;
                _mutualDepthCtrl.Outline(imgActivityNList[i],2, true);
            }
            else
            {


            }

            // The badge for type i appears when NewActivityManager reports something claimable for
            // the selected day and that type.
            bool isShow = NewActivityManager.instance.IsSevenActivityCanClaimOfTheDayAndType(currentTypes[0], i);//一、二、三等活动状态
            activityShow[i].gameObject.SetActive(isShow);
            // Both indexes are shifted to one-based. For example, day 0 and type 1 give the key
            // "7day_1_2".
            string str = "7day_" + (currentTypes[0] + 1) + "_" + (i + 1);//7day_current_type
            txtAcvityNameList[i].text = OTManager.Get(str);
        }
    }

    /// <summary>
    /// 更新顶部按钮状态
    /// </summary>
    private void _UpdateDayBtns()
    {
        // Only tabs up to openServerDay are styled and badged, so btnDayList, imgSelectList and
        // dayShow need at least openServerDay + 1 entries. The selected tab gets the light sprites
        // and its selection marker, and every other tab gets the normal sprites.
        for (int i = 0; i <= openServerDay; i++)
        {
            if (i != currentTypes[0])
            {
                btnDayList[i].normalSprite = "an_erji_1";
                btnDayList[i].pressedSprite = "an_erji_2";
                imgSelectList[i].gameObject.SetActive(false);
            }
            else
            {
                btnDayList[i].normalSprite = "an_erji_light_1";
                btnDayList[i].pressedSprite = "an_erji_light_2";
                imgSelectList[i].gameObject.SetActive(true);
            }
            bool isShow = NewActivityManager.instance.IsSevenActivityCanClaimOfTheDay(i);
            dayShow[i].gameObject.SetActive(isShow);
        }
        // The remaining tabs are only tinted gray. Their click handler still runs, but it rejects
        // them.
        for(int i = openServerDay + 1; i < btnDayList.Count; i++)
        {
            UIUtil.SetButtonColor(btnDayList[i], UIUtil.GrayColor);
        }
    }
    private void _UpdateScrollView()
    {
        // Saving the selection here lets InitControlView restore it when isStart is nonzero.
        _proxyr.currentDayType = currentTypes[0];
        _proxyr.currentActivityType = currentTypes[1];
        Facade.Instance.SendNotification("UPDATE_SEVEN_ACTIVITY_PANEL", currentTypes);
    }

    /// <summary>
    /// Redraws both rows without sending a notification. SevenDayPanel calls this after rebuilding
    /// its list, because claimable states may have changed.
    /// </summary>
    public void UpdateAllButton()
    {
        _UpdateActivityBtn();
        _UpdateDayBtns();
    }
}
