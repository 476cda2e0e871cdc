/*
 * Shows a hero's name, a looping victory animation and a background picked from the hero
 * background table. SetHeroInfo fills the view and the Enter button recycles it. For a newly
 * summoned hero, Enter can also start a tutorial step at exact roster sizes. _Dispose runs any
 * stored onEnter callback once, then unhooks the click and returns the animation object to the
 * pool.
 */
using UnityEngine;
using Basic;
using Basic.Proxy;
using System;
using PureMVC.Patterns;

public class NewHeroAnimationPanel : Panel
{
    public const int GUILD_HERO_THE_FOURTH = 4;
    public const int GUILD_HERO_THE_FIVE = 5;

    private Layout_NewHeroAnimationPanel _mLayout;
    private Layout_NewHeroAnimationPanel _layout
    {
        get
        {
            if (_mLayout == null)
            {
                _mLayout = GetComponent<Layout_NewHeroAnimationPanel>();
            }
            return _mLayout;
        }
    }

    public UIButton btnEnter
    {
        get { return _layout.btnEnter; }
    }

    public UILabel txtHeroName
    {
        get { return _layout.txtHeroName; }
    }

    public UITexture imgBg
    {
        get { return _layout.imgBg; }
    }

    public Transform animationParent
    {
        get { return _layout.animationParent; }
    }

    private event Action _onEnter;

    private GameObject goHeroAnimation;

    private bool _isNewHero;

    private bool _isSummond;

    protected override void _Init()
    {
        Pool.GetComponent<UIEventListener>(btnEnter).onClick += _OnClickEnter;
    }

    void _OnClickEnter(GameObject go)
    {
        // Both flags must be true and the mercenary count must equal exactly 4. At exactly 5 the
        // second check below fires instead, so at most one tutorial starts per click.
        if(_isNewHero && _isSummond && HeroManager.instance.mercenaries.Count == GUILD_HERO_THE_FOURTH)
        {
        	Facade.Instance.SendNotification(GuideNotes.SHOW_TOTURIAL,new object[]{ToturialType.TOTURIAL_TYPE_BATTLE_GUILD,2});
        }
        
        if (_isNewHero && _isSummond && HeroManager.instance.mercenaries.Count == GUILD_HERO_THE_FIVE)
        {
        	Facade.Instance.SendNotification(GuideNotes.SHOW_TOTURIAL, new object[] { ToturialType.TOTURIAL_BATTLE_CLIMB, 2 });
        }
        
        Pool.Recycle(gameObject);
    }

    /// <summary>
    /// The hero's name and animation are set before the flags are stored. A hero id that
    /// GetAllHeroByPetid cannot resolve stops the method before any state changes.
    /// </summary>
    public void SetHeroInfo(int heroTplId, bool isNewHero, bool isSummond, Action onEnter = null)
    {
        var hero = HeroManager.instance.GetAllHeroByPetid(heroTplId);

        txtHeroName.text = hero.name;

        CreateHeroAnimation(heroTplId);
        _isNewHero = isNewHero;
        _isSummond = isSummond;

        HeroBgTplItem heroBgTplitme = null;
        // This is a linear scan, and the first entry whose hero_id matches wins.
        foreach(HeroBgTplItem th in TPLManager.instance.heroBgTplitmes)
        {
            if(th.hero_id == heroTplId)
            {
                heroBgTplitme = th;
                break;
            }
        }

        if (heroBgTplitme == null)
        {
            Log.Error("Hero Bg Item No Find In HeroBgTpl !!! Hero ID : " + heroTplId);
            heroBgTplitme = new HeroBgTplItem();
            heroBgTplitme.hero_id = heroTplId;
            heroBgTplitme.BG = 0;
        }

        // BG 1 and any unlisted value both load BG_hero02. Only BG 2 selects BG_hero01.
        switch (heroBgTplitme.BG)
        {
            case 1:
                imgBg.mainTexture = Resourcer.Get<Texture>(PathCfg.texturePath, "BG_hero02");
                break;

            case 2:
                imgBg.mainTexture = Resourcer.Get<Texture>(PathCfg.texturePath, "BG_hero01");
                break;

            default:
                imgBg.mainTexture = Resourcer.Get<Texture>(PathCfg.texturePath, "BG_hero02");
                break;
        }

        // A null onEnter leaves any earlier callback in place instead of clearing it.
        if (onEnter != null)
        {
            _onEnter = onEnter;
        }
    }

    void CreateHeroAnimation(int heroTplId)
    {
        // The pool key is the template id followed by "_animation", so id 1001 looks up
        // "1001_animation".
        goHeroAnimation = Pool.Get(heroTplId + "_animation", animationParent, ResPathData.ANIMATION);

		goHeroAnimation.transform.localScale = Vector3.one * 50f;
		
		// Enumerating a Transform visits only its direct children, so deeper descendants keep
		// their own layers.
		foreach (Transform item in goHeroAnimation.transform)
		{
			item.gameObject.layer = LayerMask.NameToLayer("UIFX");
		}

        // The victory animation is set on track 0 with looping on, so it repeats until the object
        // is recycled.
        goHeroAnimation.GetComponentInChildren<SkeletonAnimation>().state.SetAnimation(0, HeroAnimation.victory.ToString(), true);
    }

    protected override void _Dispose()
    {
        // The callback is cleared after it runs, so one assignment fires at most once.
        if (_onEnter != null)
        {
            _onEnter();
            _onEnter = null;
        }
        Pool.GetComponent<UIEventListener>(btnEnter).onClick -= _OnClickEnter;

        if (goHeroAnimation != null)
        {
            Pool.Recycle(goHeroAnimation);
        }
    }
}
