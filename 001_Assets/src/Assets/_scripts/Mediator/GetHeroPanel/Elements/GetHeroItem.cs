/*
 * Renders one hero card in the hero list and routes taps on it. Data arrives through the data
 * setter or UpdateItem, which picks one of two looks: for a hero the player owns (dynamicData
 * present) it shows level, grade frame, worn or obtainable equipment and an upgrade hint; for an
 * unowned hero it greys the card and shows the base star count. The desin flag carries state
 * between calls, so a card reused after an unowned hero gets its colours and equipment slots
 * restored first. Taps open the hero detail panel for owned heroes and otherwise pass the template
 * id to HeroProxy.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using PureMVC.Interfaces;
using PureMVC.Patterns;
using Basic;
using Basic.Managers;

/// <summary>
/// 获得英雄界面小英雄卡片 
/// </summary>
public class GetHeroItem : MonoBehaviour, IAsynPhalanxItem<HeroData>
{
    #region layout
    private Layout_GetHeroItem _mLayout;
    /// <summary>
    /// Looks up the layout component on first access and caches it; every view property below reads
    /// through it, so this item must sit on the same GameObject as a Layout_GetHeroItem.
    /// </summary>
    private Layout_GetHeroItem _layout
    {
        get
        {
            if (_mLayout == null)
            {
                _mLayout = GetComponent<Layout_GetHeroItem>();
            }
            return _mLayout;
        }
    }
    public Phalanx ph
    { get { return _layout.ph; } }
    public UISprite herokind
    { get { return _layout.herokind; } }
    public UILabel name
    { get { return _layout.name; } }
    public UISprite bg
    { get { return _layout.bg; } }
    public UISprite imgItem
    { get { return _layout.imgItem; } }
    public UISprite selecticon
    { get { return _layout.selecticon; } }
    public UILabel level
    { get { return _layout.level; } }
    public UISprite isCan
    { get { return _layout.isCan; } }
    public List<GameObject> equip
    { get { return _layout.equip; } }
    public List<UISprite> icons
    { get { return _layout.icons; } }
    public List<UISprite> iconAdds
    { get { return _layout.iconAdds; } }
    public UILabel txtGradeLevel
    { get { return _layout.txtGradeLevel; } }
    public GameObject slider { get { return _layout.slider; } }
    #endregion layout
    private HeroData _currentHeroData;


    /// <summary>
    /// Set only inside UpdateItem when the data is non-null; the click handler and hasGotton read
    /// it, so both depend on UpdateItem having run first.
    /// </summary>
    public HeroData currentHeroData
    {
        get { return _currentHeroData; }
    }

    public Color colorYellow { get { return _layout.colorYellow; } }
    public Color colorGreen { get { return _layout.colorGreen; } }

    private const int MAX_GRADE = 10;

    private const int MAX_STAR = 5;

    /// <summary>
    /// Resting local position of the star row, captured on the first UpdateItem and used as the
    /// centre when the row is shifted for its star count.
    /// </summary>
    private Vector3 pos;

    /// <summary>
    /// Once an unowned hero sets this, each later UpdateItem first undoes the grey styling before
    /// applying the new data.
    /// </summary>
    private bool desin = false;//变灰模式标志 未获得英雄

    public HeroProxy proxy
    {
        get { return Facade.Instance.RetrieveProxy(HeroProxy.NAME) as HeroProxy; }
    }

    /// <summary>
    /// True when the hero last shown by UpdateItem has per-player data, meaning the player owns it.
    /// </summary>
    public bool hasGotton
    {
        get
        {
            return _currentHeroData.dynamicData != null;
        }
    }
    private HeroData _data;

    public HeroData data
    {
        get { return this._data; }
        // Redraws on every non-null assignment, even when the same object is assigned again;
        // assigning null stores null but leaves the visuals as they were.
        set
        {
            if (this._data != value)
            {
                this._data = value;
            }
            if (_data != null)
            {
                UpdateItem(_data);
            }
        }
    }
    #region LIFE_CYCLE

    private bool isSet = false;
    void Awake()
    {
    }

    private void OnEnable()
    {
        // Subscribing here and unsubscribing in OnDisable keeps handlers from stacking when a
        // pooled card is enabled and disabled repeatedly.
        Pool.GetComponent<UIEventListener>(this.gameObject).onClick += _OnClickBtnRead;
    }

    private void OnDisable()
    {
        Pool.GetComponent<UIEventListener>(this.gameObject).onClick -= _OnClickBtnRead;
    }
    void OnDestroy()
    {

        _currentHeroData = null;
    }
    #endregion LIFE_CYCLE
    #region Event
    /// <summary>
    /// 点击对话事件
    /// </summary>
    public void OnClickBtnRead()
    {
        // Lets other code trigger the same behaviour as a tap on the card.
        _OnClickBtnRead(this.gameObject);
    }

    void _OnClickBtnRead(GameObject go)
    {
        //收引导压黑界面
        Facade.Instance.SendNotification("HIDE_TOTURIAL");
        Audio.PlayClickOk();

        // Owned heroes open the detail panel only from the callback, after the hero card asset has
        // loaded; unowned heroes go to HeroProxy.HeroUpdate with the template id instead.
        if (_currentHeroData.dynamicData != null)
        {
            VersionHelper.instance.LoadHeroCard(_currentHeroData.tplID, () =>
            {
                Facade.Instance.SendNotification("SHOW_ALLHERO_DETAIL_PANEL", new object[] { _currentHeroData.tplID, false });

            }, false);
        }
        else
        {
            proxy.HeroUpdate(_currentHeroData.tplID);
        }
    }


    public void UpdateItem(HeroData itemdata)
    {

        // Vector3.zero serves as the not-yet-captured marker, so the star row's resting position
        // is read once, before any later call shifts the row.
        if (pos.Equals(Vector3.zero))
        {
            pos = ph.transform.localPosition;
        }
        _data = itemdata;


        // Undo the grey styling a previous unowned hero left on this reused card, so the data
        // below starts from full colour and visible slots.
        if (desin)
        {
            slider.SetActive(false);
            level.gameObject.SetActive(true);
            bg.color = Color.white;
            imgItem.color = Color.white;
            selecticon.color = Color.white;
            for (int i = 0; i < equip.Count; i++)
            {
                equip[i].gameObject.SetActive(true);
            }
            ph.gameObject.SetActive(true);
        }
        if (_data != null)
        {
            if (_data.dynamicData != null)
            {
                slider.SetActive(false);
                _currentHeroData = _data;
                level.text = _data.dynamicData.level.ToString();
                imgItem.spriteName = _data.icon.ToString();
                // The grade colour number is zero-padded to two digits, so colour 3 gives the
                // sprite bk_yingxiong_03.
                selecticon.spriteName = "bk_yingxiong_" + HeroManager.instance.GetHeroGradeColor(_data.dynamicData.grade).ToString().PadLeft(2, '0');//5张颜色文件对应1-5
                string gradeText = HeroManager.instance.ShowGradeTxtByLevel(_data.dynamicData.grade);
                name.text = string.Format("[ffffff]{0}[-]{1}", _data.name, string.Empty);

                switch (_data.type)
                {
                    case HeroType.RANGED:
                        herokind.spriteName = "Agility";
                        break;
                    case HeroType.MAGIC:
                        herokind.spriteName = "Intelligence";
                        break;
                    case HeroType.WARRIERS:
                        herokind.spriteName = "Strength";
                        break;
                }
                herokind.color = Color.white;
                isCan.gameObject.SetActive(false);//可升级/可穿戴显示
                // The same index i is used for equip, icons, iconAdds and _data.equips, so all of
                // these must hold at least equip.Count entries.
                for (int i = 0; i < equip.Count; i++)//穿戴装备icon
                {
                    icons[i].color = Color.white;
                    // A worn slot shows its equipment icon and hides the plus badge.
                    if (_data.equips[i].dynamicData.isEnabled)
                    {
                        icons[i].gameObject.SetActive(true);
                        icons[i].spriteName = itemdata.equips[i].icon;
                        iconAdds[i].gameObject.SetActive(false);
                    }
                    else
                    {
                        icons[i].gameObject.SetActive(false);
                        // Empty slot whose item is already in the bag: plus variant 1 and the
                        // card's upgrade hint appear only when both the forging level and grade
                        // checks pass, otherwise variant 2 is shown without the hint.
                        if (ItemManager.instance.IfHasEquipment(_data.tplID, i))
                        {
                            if (ItemManager.instance.IsForgingLevelEnough(_data.tplID, i) &&   //强化等级
                                ItemManager.instance.IsForgingGradeEnough(_data.tplID, i))     //阶品质
                            {
                                isCan.gameObject.SetActive(true);
                                iconAdds[i].spriteName = "an_zhuangbei_jia_1";
                            }
                            else
                            {
                                iconAdds[i].spriteName = "an_zhuangbei_jia_2";
                            }
                            iconAdds[i].gameObject.SetActive(true);
                        }
                        else if (ItemManager.instance.IsForgingMaterialsEnough(_data.tplID, i))
                        {
                            // Slot that can be forged from materials: the required hero level
                            // comes from the current template when the equipment grade equals the
                            // hero grade, otherwise from the next-grade template.
                            EquipTplItem tempTpl;
                            if (_data.equips[i].dynamicData.grade == _data.dynamicData.grade)
                            {
                                tempTpl = _data.equips[i].tpl;
                            }
                            else
                            {
                                tempTpl = _data.equips[i].nextTpl;
                            }

                            // With forginglevel 30, a level 30 hero gets plus variant 1 and the
                            // upgrade hint, while a level 29 hero gets variant 2 only.
                            if (_data.dynamicData.level >= tempTpl.forginglevel)//可打造显示
                            {
                                isCan.gameObject.SetActive(true);
                                iconAdds[i].spriteName = "an_zhuangbei_jia_1";
                            }
                            else
                            {
                                iconAdds[i].spriteName = "an_zhuangbei_jia_2";
                            }
                            iconAdds[i].gameObject.SetActive(true);

                        }
                        else
                        {
                            // Nothing obtainable for this slot, so no badge is shown.
                            iconAdds[i].gameObject.SetActive(false);
                        }
                    }
                }
                // Star upgrade hint: needSoulStone is indexed by the current star count, so a
                // 2-star hero needs needSoulStone[2] soul stones; the Count check keeps that index
                // in range and MAX_STAR stops at five stars.
                if (_data.dynamicData.star != MAX_STAR
                    && _data.needSoulStone.Count > _data.dynamicData.star
                    && ItemManager.instance.GetGoodsNum(_data.soulStoneTplID) >= _data.needSoulStone[_data.dynamicData.star] //判断星级突破
                    )
                {
                    isCan.gameObject.SetActive(true);
                }

                // Grade upgrade hint: ifFull stays true only when all six equipment entries have
                // reached the hero's grade, and it is forced false at MAX_GRADE; this loop reads
                // six entries whatever equip.Count is.
                bool ifFull = true;
                for (int i = 0; i < 6; i++)//判断全装备是否为全金   ////判断阶级突破
                {
                    if (_data.equips[i].dynamicData.grade < _data.dynamicData.grade)
                    {
                        ifFull = false;
                        break;
                    }
                }
                if (_data.dynamicData.grade == MAX_GRADE)//满级
                {
                    ifFull = false;
                }
                if (ifFull)
                {
                    isCan.gameObject.SetActive(true);
                }
                // Shows the star count out of five, then shifts the row left by half its extra
                // width so it stays centred on pos; 3 stars with spacing 20 move it 20 units left.
                ph.Reset(1, itemdata.dynamicData.star, 5);//星星排列
                ph.transform.localPosition = new Vector3(pos.x - ph.spacing * (itemdata.dynamicData.star - 1) / 2, pos.y, pos.z);
            }
            else
            {
                // Unowned hero: turn on grey mode so a later owned hero restores the colours, show
                // the slider and hint marker, use the default level text and the plain frame.
                _currentHeroData = _data;
                desin = true;
                slider.SetActive(true);
                isCan.gameObject.SetActive(true);
                level.gameObject.SetActive(true);
                level.text = OTManager.Get("Hero_defaultHeroLevel");
                selecticon.spriteName = "bk_zhuangbei_01";
                this.name.text = string.Format("{0}", _data.name);//白体
                imgItem.spriteName = _data.icon.ToString();
                switch (_currentHeroData.type)
                {
                    case HeroType.RANGED:
                        herokind.spriteName = "Agility";
                        break;
                    case HeroType.MAGIC:
                        herokind.spriteName = "Intelligence";
                        break;
                    case HeroType.WARRIERS:
                        herokind.spriteName = "Strength";
                        break;
                }

                bg.color = Color.gray;
                imgItem.color = Color.gray;
                selecticon.color = Color.gray;
                herokind.color = Color.gray;
                for (int i = 0; i < equip.Count; i++)
                {
                    equip[i].gameObject.SetActive(false);
                }
                // No per-player star count exists here, so baseStar is shown and centred the same
                // way as for owned heroes.
                ph.Reset(1, itemdata.baseStar, 5);//星星排列
                ph.transform.localPosition = new Vector3(pos.x - ph.spacing * (_data.baseStar - 1) / 2, pos.y, pos.z);

            }
        }

    }
    #endregion Event
}
