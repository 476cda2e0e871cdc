/*
 * Popup that presents a newly obtained hero: its card art, name, type icon, skill icons, a
 * caller-supplied info line and birth star count, after which the card rotation starts. _Init
 * records the panel's starting local position, which UpdateGetNewHeroPanel later passes to the
 * rotation. Tapping the mask recycles the panel to the pool, and _Dispose unhooks the mask and
 * runs the callback stored by the last update once before clearing it.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Basic;

/// <summary>
/// 获得英雄界面
/// </summary>
public class GetNewHeroPanel : Panel
{

    #region layout
    private Layout_GetNewHeroPanel _mLayout;
    private Layout_GetNewHeroPanel _layout
    {
        get
        {
            if (_mLayout == null)
            {
                _mLayout = GetComponent<Layout_GetNewHeroPanel>();
            }
            return _mLayout;
        }
    }
    public UITexture imgHeroAltas
    { get { return _layout.imgHeroAltas; } }
    public UISprite imgHeroType
    { get { return _layout.imgHeroType; } }
    public UILabel txtInfo
    { get { return _layout.txtInfo; } }
    private LotteryRotation _heroRotation;
    public LotteryRotation heroRotation
    {
        get
        {
            if (_heroRotation == null)
                _heroRotation = Pool.GetComponent<LotteryRotation>(_layout.heroRotation);
            return _heroRotation;
        }
    }
    public GameObject[] objStarLevel
    { get { return _layout.objStarLevel; } }
    public List<UISprite> imgSkillList
    { get { return _layout.imgSkillList; } }
    public UILabel txtHeroName
    { get { return _layout.txtHeroName; } }

    #endregion layout

    /// <summary>
    /// Expected number of star objects; having fewer only logs a message and the loop below uses
    /// whatever exists.
    /// </summary>
    private static int MAX_STAR_NUM = 5;

    Vector3 _vec3StartPosition;

    /// <summary>
    /// Callback stored by UpdateGetNewHeroPanel and invoked from _Dispose.
    /// </summary>
    Action _okAction;
    protected override void _Init()
    {
        if (Mask != null)
            Pool.GetComponent<UIEventListener>(Mask).onClick += this._OnClickClose;
        // Captured at init, before the rotation moves the panel, and used as the rotation's start
        // point.
        _vec3StartPosition = transform.localPosition;
    }
    private void _OnClickClose(GameObject go)
    {
        //退出
        Pool.Recycle(this.gameObject);
    }

    protected override void _Dispose()
    {
        if (Mask != null)
            Pool.GetComponent<UIEventListener>(Mask).onClick -= this._OnClickClose;
        // Runs the stored callback, then clears it so a later dispose of the reused panel does not
        // run it again.
        if (_okAction != null)
            _okAction();
        _okAction = null;
    }

    public void UpdateGetNewHeroPanel(int heroTplId, string info = "", Action action = null)
    {
        HeroData rdata = HeroManager.instance.GetAllHeroByPetid(heroTplId);

        // Falls back to the default card texture when the hero's own atlas texture cannot be
        // loaded.
        imgHeroAltas.mainTexture = Resourcer.Get<Texture>("HEROCARD", rdata.heroAtlas);
        if (imgHeroAltas.mainTexture == null)
        {
            imgHeroAltas.mainTexture = Resourcer.Get<Texture>("HEROCARD", rdata.defaultHeroAtlas);
        }
        txtHeroName.text = rdata.name;
        switch(rdata.type)
        {
            case HeroType.RANGED:
                imgHeroType.spriteName = "Agility";
                break;
            case HeroType.MAGIC:
                imgHeroType.spriteName = "Intelligence";
                break;
            case HeroType.WARRIERS:
                imgHeroType.spriteName = "Strength";
                break;
        }
        // Skill indices are 1-based, so slot i shows skill i+1; a missing skill template leaves
        // that slot's sprite as it was.
        for (int i = 0, imax = imgSkillList.Count; i < imax; ++i)
        {
		    	SkillTplItem _temp = HeroManager.instance.GetSkillTpl(rdata.tplID, i + 1);
                    if (_temp == null)
                    {
                        Log.Debug("temp is null");
                        continue;
                    }
			imgSkillList[i].spriteName =_temp.icon.ToString();


        }

        txtInfo.text = info;

        int maxImax = objStarLevel.Length;
        if (maxImax < MAX_STAR_NUM)
        {
            Log.Debug("Star object num error !!!!");
        }
        // Stars come from the birth soul stone amount; a count of 3 with five star objects enables
        // the first three and hides the other two.
        int starCount = HeroManager.instance.GetStarLevelByBirthSoulStone(rdata.birthSoulStone);

        for (int i = 0; i < maxImax; ++i)
        {
            if(i < starCount)
            {
                objStarLevel[i].SetActive(true);
            }else
            {
                objStarLevel[i].SetActive(false);
            }
        }

        heroRotation.enabled = true;
        heroRotation.Init(_vec3StartPosition, 0f);
        // A null action keeps any callback stored by an earlier call instead of clearing it.
        if (action != null)
            _okAction = action;

    }

    protected override bool _fixDepth
    {
        get { return true; }
    }

}
