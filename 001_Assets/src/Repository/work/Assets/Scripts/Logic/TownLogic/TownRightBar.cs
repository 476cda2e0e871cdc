/*
 * Implements the town's slide-out right bar, which holds hero, backpack, activity and task buttons
 * and a close button. _Init plays every tween forward to slide the bar in and wires the click
 * handlers. When other panels are already open, _Init also places a pooled mask sized from the
 * panel extents, and tapping that mask closes the bar. Each feature button sends PureMVC
 * notifications that hide this bar and the other panels, then show its own target. Closing plays
 * the tweens in reverse at 0.1 s with touch disabled, then sends HIDE_TOWNUI_RIGHT_BAR. _Dispose
 * resets the tween positions and removes every handler and the mask added in _Init.
 */
using System.Collections.Generic;
using PureMVC.Interfaces;
using PureMVC.Patterns;
using UnityEngine;

public class TownRightBar : Panel
{
    private Layout_TownRightBar _mLayout;
    /// <summary>
    /// A pooled mask, present only when _Init found other panels open. _Dispose recycles it.
    /// </summary>
    private GameObject _barMask;
    
    /// <summary>
    /// Shared by all instances. The task button sets it to 1 and the activity button to 2, and the
    /// value stays after the bar closes.
    /// </summary>
    public static int btnClickType = 0;
    private Layout_TownRightBar _layout
    {
        get
        {
            if (_mLayout == null)
            {
                _mLayout = GetComponent<Layout_TownRightBar>();
            }
            return _mLayout;
        }
    }

    public GameObject goShowMain
    {
        get
        {
            return _layout.goShowMain;
        }
    }
    public GameObject goShowActivity
    {
        get
        {
            return _layout.goShowActivity;
        }
    }
    public GameObject goShowHero
    {
        get
        {
            return _layout.goShowHero;
        }
    }
    public GameObject goShowTask
    {
        get
        {
            return _layout.goShowTask;
        }
    }
    public UIButton btnUp
    {
        get
        {
            return _layout.btnUp;
        }
    }

    public UIButton btnHero
    {
        get
        {
            return _layout.btnHero;
        }
    }

    public UIButton btnBackPack
    {
        get
        {
            return _layout.btnBackPack;
        }
    }
    public UIButton btnActivity
    {
        get
        {
            return _layout.btnActivity;
        }
    }

    public UIButton btnTask
    {
        get
        {
            return _layout.btnTask;
        }
    }

    public TweenPosition tweenBg
    {
        get
        {
            return _layout.tweenBg;
        }
    }
    public TweenPosition tweenHero
    {
        get
        {
            return _layout.tweenHero;
        }
    }
    public TweenPosition tweenBackPackage
    {
        get
        {
            return _layout.tweenBackPackage;
        }
    }
    public TweenPosition tweenTask
    {
        get
        {
            return _layout.tweenTask;
        }
    }

    public TweenPosition tweenActivity
    {
        get
        {
            return _layout.tweenActivity;
        }
    }
    public Vector2 maskOffset
    {
        get
        {
            return _layout.maskOffset;
        }
    }
    public bool shieldSomeFunction
    {
        get
        {
            return _layout.shieldSomeFunction;
        }
    }
    /// <summary>
    /// Calls Panel's OnEnable so the base enable logic still runs.
    /// </summary>
    void OnEnable()
    {
        base.OnEnable();
    }

    public void SetBtnEnable(TownUIBase.State state)
    {

    }
    protected override void _Init()
    {
        tweenBg.PlayForward();

        tweenHero.PlayForward();
        tweenBackPackage.PlayForward();
        tweenTask.PlayForward();

        tweenActivity.PlayForward();
        // True when a panel other than this bar is open. For example, if allPanels holds this bar
        // and one other panel, then 2 > 1 and the mask is created.
        if (allPanels.Count > (allPanels.Exists(p => p is TownRightBar) ? 1 : 0))
        {
            _barMask = Pool.GetUI("GUI_Mask");
            // The mask covers the largest panel extent reported by _GetMaxSize, enlarged by the
            // layout's maskOffset.
            Vector2 maskSize = _GetMaxSize() + maskOffset;

            // backup mask for deactive top bar when there are panels cover it.
            UISprite maskSprite = _barMask.GetComponent<UISprite>();
            maskSprite.width = (int)maskSize.x;
            maskSprite.height = (int)maskSize.y;
            BoxCollider maskCollider = _barMask.GetComponent<BoxCollider>();
            // The collider matches the sprite's size, so taps anywhere on the mask reach its click
            // listener.
            maskCollider.center = new Vector3(0, 0, 1);
            maskCollider.size = new Vector3(maskSize.x, maskSize.y, 1);
            // The depth grows by 5 for each open panel. With 3 panels it is 5 + 15 = 20.
            _barMask.GetComponent<UIPanel>().depth = 5 + allPanels.Count * 5;
            // Tapping the mask closes the bar the same way btnUp does.
            Pool.GetComponent<UIEventListener>(_barMask).onClick += _OnBtnUpClick;
        }

        Pool.GetComponent<UIEventListener>(btnUp).onClick += _OnBtnUpClick;
        Pool.GetComponent<UIEventListener>(btnHero).onClick += _OnBtnHeroClick;
        Pool.GetComponent<UIEventListener>(btnBackPack).onClick += _OnBtnBackPackClick;
        Pool.GetComponent<UIEventListener>(btnActivity).onClick += _OnBtnActivityClick;
        Pool.GetComponent<UIEventListener>(btnTask).onClick += _OnBtnTaskClick;

        // Each group of buttons is shown only when its manager reports that the feature can be
        // used.
        bool isSlotCanOperate = TaskManager.instance.CanActivityOperate();
        bool isTaskCanOperate = TaskManager.instance.CanTaskOperate();
        bool isHeroCanOperate = HeroManager.instance.CanOperate();

        goShowHero.SetActive(isHeroCanOperate);
        goShowActivity.gameObject.SetActive(isSlotCanOperate);
        goShowTask.gameObject.SetActive(isTaskCanOperate);

        // The parent group is hidden only when all three feature groups are hidden.
        goShowMain.gameObject.SetActive(isHeroCanOperate || isSlotCanOperate || isTaskCanOperate);
    }

    protected override void _Dispose()
    {
        // The tweened objects snap back to fixed start positions, so the next _Init slides in from
        // the same place.
        tweenBg.transform.localPosition = new Vector3(-49.99988f, 310.3f, 0);
        tweenHero.transform.localPosition = new Vector3(-52.7f, 310.3f, 0);
        tweenBackPackage.transform.localPosition = new Vector3(-52.7f, 310.3f, 0);
        tweenTask.transform.localPosition = new Vector3(-52.7f, 310.3f, 0);
        tweenActivity.transform.localPosition = new Vector3(-52.7f, 310.3f, 0);
        if (_barMask != null)
        {
            // The handler is removed before the mask goes back to the pool, so a reused mask no
            // longer closes this bar.
            Pool.GetComponent<UIEventListener>(_barMask).onClick -= _OnBtnUpClick;

            Pool.Recycle(_barMask);
            _barMask = null;
        }

        Pool.GetComponent<UIEventListener>(btnUp).onClick -= _OnBtnUpClick;
        Pool.GetComponent<UIEventListener>(btnHero).onClick -= _OnBtnHeroClick;
        Pool.GetComponent<UIEventListener>(btnBackPack).onClick -= _OnBtnBackPackClick;
        Pool.GetComponent<UIEventListener>(btnActivity).onClick -= _OnBtnActivityClick;
        Pool.GetComponent<UIEventListener>(btnTask).onClick -= _OnBtnTaskClick;
    }

    private void _OnBtnTaskClick(GameObject go)
    {
        Audio.PlayClickOk();
        btnClickType = 1;

        // The bar and the hero and backpack panels are hidden before the task panel is shown. The
        // argument 2 opens the task panel, and the activity button opens the same panel with 1.
        Facade.Instance.SendNotification("HIDE_TOWNUI_RIGHT_BAR");
        Facade.Instance.SendNotification("HIDE_HERO_PANEL");
        Facade.Instance.SendNotification("HIDE_BACKPACK");
        Facade.Instance.SendNotification("SHOW_TASK_PANEL", 2);
    }

    private void _OnBtnActivityClick(GameObject go)
    {
        Audio.PlayClickOk();
        btnClickType = 2;

        Facade.Instance.SendNotification("HIDE_TOWNUI_RIGHT_BAR");
        Facade.Instance.SendNotification("HIDE_HERO_PANEL");
        Facade.Instance.SendNotification("HIDE_BACKPACK");
        Facade.Instance.SendNotification("SHOW_TASK_PANEL", 1);
    }

    private void _OnBtnBackPackClick(GameObject go)
    {
        Audio.PlayClickOk();

        // Unlike the task and activity buttons, this leaves btnClickType unchanged.
        Facade.Instance.SendNotification("HIDE_TOWNUI_RIGHT_BAR");
        Facade.Instance.SendNotification("HIDE_HERO_PANEL");
        Facade.Instance.SendNotification("SHOW_BACKPACK");
    }

    private void _OnBtnHeroClick(GameObject go)
    {
        Audio.PlayClickOk();

        Facade.Instance.SendNotification("HIDE_TOWNUI_RIGHT_BAR");
        Facade.Instance.SendNotification("HIDE_BACKPACK");
        Facade.Instance.SendNotification("SHOW_HERO_PANEL");
    }

    private void _OnBtnUpClick(GameObject go)
    {
        // Touch stays blocked until _WaitDispose finishes, which stops further taps during the
        // reverse slide.
        DisableTouch();
        Audio.PlayClickOk();

        // Sets every tween to 0.1 s. Nothing in this class restores the previous durations.
        tweenBg.duration = 0.1f;
        tweenHero.duration = 0.1f;
        tweenBackPackage.duration = 0.1f;
        tweenTask.duration = 0.1f;
        tweenActivity.duration = 0.1f;

        tweenBg.PlayReverse();
        tweenHero.PlayReverse();
        tweenBackPackage.PlayReverse();
        tweenTask.PlayReverse();
        tweenActivity.PlayReverse();

        StartCoroutine(_WaitDispose());
    }

    private System.Collections.IEnumerator _WaitDispose()
    {
        // Waits as long as the background tween takes to play in reverse (0.1 s), then hides the
        // bar and turns touch back on.
        yield return new WaitForSeconds(tweenBg.duration);
        Facade.Instance.SendNotification("HIDE_TOWNUI_RIGHT_BAR");
        EnableTouch();
    }
}
