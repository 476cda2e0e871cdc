/*
 * Runs the hero detail view. It forwards close, left-arrow and right-arrow clicks, and two effect
 * events from EventManager, to one shared HeroDetailedInfoItem. The arrows step through the heroes
 * that HeroProxy returns for _filterType. The selected tplID is then broadcast as PureMVC
 * notifications so the sibling panels refresh together. Close sends hide notifications to those
 * panels and closes the item. The listeners added in _Init are removed one-for-one in _Dispose, so
 * the two lists must stay in step.
 */
using Basic;
using Basic.Managers;
using PureMVC.Patterns;
using UnityEngine;

public class HeroDetailedInfoPanel : Panel
{
    private Layout_HeroDetailedInfoPanel _mLayout;
    public const byte ADVANCE = 1;
    public const byte EVOLUTION = 2;
    /// <summary>
    /// The layout is fetched from the same GameObject on first access and cached, so every member
    /// that reads it depends on that component being attached.
    /// </summary>
    private Layout_HeroDetailedInfoPanel _layout
    {
        get
        {
            if (_mLayout == null)
            {
                _mLayout = GetComponent<Layout_HeroDetailedInfoPanel>();
            }
            return _mLayout;
        }
    }

    public UIButton btnClose
    {
        get { return _layout.btnClose; }
    }

    public int tplID;

    private int _openHeroIndex;
    private HeroDetailedInfoItem _heroDetailedInfoItem;
    private HeroProxy.FilterType _filterType;
    public bool isSkill;

    /// <summary>
    /// The item comes from Pool on the layout's item object the first time it is read. Every later
    /// call reuses that instance.
    /// </summary>
    public HeroDetailedInfoItem heroDetailedInfoItem
    {
        get
        {
            if (_heroDetailedInfoItem == null)
            {
                _heroDetailedInfoItem = Pool.GetComponent<HeroDetailedInfoItem>(_layout.heroDetailedInfoItem);
            }
            return _heroDetailedInfoItem;
        }
    }

    public GameObject goLeftPointer
    {
        get { return _layout.goLeftPointer; }
    }

    public GameObject goRightPointer
    {
        get { return _layout.goRightPointer; }
    }



    public HeroProxy proxy
    {
        get { return Facade.Instance.RetrieveProxy(HeroProxy.NAME) as HeroProxy; }
    }

    /// <summary>
    /// The effect handlers are keyed by the enum's string name and registered on
    /// EventManager.instance. The same strings must be used when removing them in _Dispose.
    /// </summary>
    protected override void _Init()
    {
        Pool.GetComponent<UIEventListener>(btnClose).onClick += _OnBtnCloseClick;

        Pool.GetComponent<UIEventListener>(goRightPointer).onClick += _OnBtnRightClick;
        Pool.GetComponent<UIEventListener>(goLeftPointer).onClick += _OnBtnLeftClick;

        EventManager.instance.AddEventListener(EventManager.instance, HeroNotes.FX_ADVANCE.ToString(), _ShowAdvanceFx);

        EventManager.instance.AddEventListener(EventManager.instance, HeroNotes.FX_EVOLUTION.ToString(), _ShowEvolution);
        
    }

    void OnDisable()
    {
        // OnDisable is redeclared here rather than overridden, so the base version runs only
        // because of this explicit call.
        base.OnDisable();
		
        //恢复界面位置
        TweenPosition component = transform.GetComponent<TweenPosition>();
        if (null != component)
        {
            // Enabling the tween after rewinding it makes the slide play again the next time the
            // panel appears.
            component.ResetToBeginning();
            component.enabled = true;
        }
    }

    protected override void _Dispose()
    {
        Pool.GetComponent<UIEventListener>(btnClose).onClick -= _OnBtnCloseClick;

        Pool.GetComponent<UIEventListener>(goRightPointer).onClick -= _OnBtnRightClick;
        Pool.GetComponent<UIEventListener>(goLeftPointer).onClick -= _OnBtnLeftClick;

        EventManager.instance.RemoveEventListener(EventManager.instance, HeroNotes.FX_ADVANCE.ToString(), _ShowAdvanceFx);
        EventManager.instance.RemoveEventListener(EventManager.instance, HeroNotes.FX_EVOLUTION.ToString(), _ShowEvolution); 
    }

    protected override void _Opened()
    {
        base._Opened();

        // The atlas view is opened on the item only when the panel is not in skill mode.
        if (!isSkill)
        {
            heroDetailedInfoItem.OnClickAltas();
        }
    }

    /// <summary>
    /// args[0] must be a boxed int, or the casts throw. That same value goes to the effect, the
    /// voice and the Show coroutine, and the coroutine runs on Engine's instance rather than on
    /// this panel.
    /// </summary>
    void _ShowEvolution(params object[] args)
    {
        heroDetailedInfoItem.ShowAdvanceFx((int)args[0], EVOLUTION);
        HeroAudioUtil.PlayBirthVoice((int)args[0]);
        heroDetailedInfoItem.PlayVictoryAnimation();
        Engine.Instance.StartCoroutine(heroDetailedInfoItem.Show((int)args[0], EVOLUTION, false));
    }

    void _ShowAdvanceFx(params object[] args)
    {
        heroDetailedInfoItem.ShowAdvanceFx((int)args[0], ADVANCE);
        HeroAudioUtil.PlayBirthVoice((int)args[0]);
        heroDetailedInfoItem.PlayVictoryAnimation();
        Engine.Instance.StartCoroutine(heroDetailedInfoItem.Show((int)args[0], ADVANCE, false));
    }

    public void OnBtnCloseClick()
    {
        // The handler ignores its argument, so passing the panel's own GameObject only satisfies
        // the event signature.
        _OnBtnCloseClick(base.gameObject);
    }

    private void _OnBtnCloseClick(GameObject go)
    {
        Audio.PlayClickClose();
        Facade.Instance.SendNotification(HeroNotes.HIDE_ALLHERO_DETAIL_PANEL);
        Facade.Instance.SendNotification(HeroNotes.HIDE_HERO_SKILL_PANEL);
        Facade.Instance.SendNotification(HeroNotes.HIDE_ONE_HERO_DETAIL_PANEL);
        Facade.Instance.SendNotification(HeroNotes.HIDE_HERO_ALTAS_PANEL);
		Facade.Instance.SendNotification(HeroNotes.HIDE_SKIN_CHANGE_PANEL);
        Facade.Instance.SendNotification(HeroNotes.UPDATE_HERO_CONTENT);
        heroDetailedInfoItem.Close();

    }

    void _OnBtnRightClick(GameObject go)
    {
        var heroDatas = proxy.GetFilterHeroes(_filterType);

        // This assumes a non-empty filtered list. With 5 heroes at index 4, the step gives 5 % 5 =
        // 0, wrapping to the first hero.
        _openHeroIndex++;
        _openHeroIndex = _openHeroIndex % heroDatas.Count;
        UpdateAllInfo(heroDatas[_openHeroIndex].tplID);
        proxy.UploadPushSkills();
    }

    void _OnBtnLeftClick(GameObject go)
    {
        var heroDatas = proxy.GetFilterHeroes(_filterType);

        // With 5 heroes at index 0, the step gives -1, and adding the count wraps it to 4, the
        // last hero.
        _openHeroIndex--;
        if (_openHeroIndex < 0)
        {
            _openHeroIndex += heroDatas.Count;
        }
        UpdateAllInfo(heroDatas[_openHeroIndex].tplID);
        proxy.UploadPushSkills();
    }

    /// <summary>
    /// One tplID fans out to the atlas, single-detail, skill, all-hero and skin panels, so each of
    /// them shows the same hero after a page turn.
    /// </summary>
    private void UpdateAllInfo(int tplID)
    {
        Facade.Instance.SendNotification(HeroNotes.UPDATE_HERO_ALTAS_PANEL, tplID);
        Facade.Instance.SendNotification(HeroNotes.UPDATE_ONE_HERO_DETAIL_PANEL, tplID);
        Facade.Instance.SendNotification(HeroNotes.MOVE_SKILL_CONTENT, tplID);
        Facade.Instance.SendNotification(HeroNotes.UPDATE_ALLHERO_DETAIL_PANEL, tplID);
		Facade.Instance.SendNotification(HeroNotes.UPDATE_SKIN_CHANGE_PANEL, tplID);
		
    }

    public void UpdateHeroDetailedInfo()
    {
        // FindIndex yields -1 when tplID is not in the filtered list. A right click then lands on
        // index 0.
        _openHeroIndex = proxy.GetFilterHeroes(_filterType).FindIndex(e => e.tplID == tplID);

        heroDetailedInfoItem.UpdateHeroDetailedInfoItem(tplID);
    }

    public void UpdateHeroSkin(string name)
    {
        heroDetailedInfoItem.ChangeHeroSkin(name);
    }

    protected override void OnDestroy()
    {
        base.OnDestroy();
    }
}
