/*
 * Drives one cell of the lottery result grid. It reads its widgets from the
 * Layout_LotteryGoodsItem on the same object and caches that lookup on first use. The rotation and
 * scale components are fetched through Pool from objects the layout references. Assigning ItemData
 * redraws the icon, name, count and quality backlight. After that, the owning panel can swap the
 * icon for a soul stone, set the conversion text and choose which labels show through
 * ShowHeroToStone and ShowDetail.
 */
using Basic.Components.UI;
using NetProtocol;
using System;
using UnityEngine;
using Object = UnityEngine.Object;

public class LotteryGoodsItem : MonoBehaviour {
    private Layout_LotteryGoodsItem _mLayout;
    /// <summary>
    /// The layout component is fetched once and cached. Every widget property below goes through
    /// this getter.
    /// </summary>
    private Layout_LotteryGoodsItem _layout {
        get {
            if (_mLayout == null) {
                _mLayout = GetComponent<Layout_LotteryGoodsItem>();
            }
            return _mLayout;
        }
    }
    public UISprite bgIcon {
        get {
            return _layout.bgIcon;
        }
    }
    public UISprite stoneIcon {
        get {
            return _layout.stoneIcon;
        }
    }
    public UISprite m_LotteryGoodsIcon {
        get {
            return _layout.m_LotteryGoodsIcon;
        }
    }
    public UILabel m_labName {
        get {
            return _layout.m_labName;
        }
    }
    public UILabel sum {
        get {
            return _layout.sum;
        }
    }
    public UILabel m_labHeroToStone {
        get {
            return _layout.m_labHeroToStone;
        }
    }
    public int iScaleTimes {
        get {
            return _layout.iScaleTimes;
        }
    }
    private LotteryRotation _lotteryRotation;
    /// <summary>
    /// The component is resolved through Pool.GetComponent on the object the layout points to, on
    /// first access only, and then cached.
    /// </summary>
    public LotteryRotation m_LotteryRotationScript {
        get {
            if (_lotteryRotation == null) {
                _lotteryRotation = Pool.GetComponent<LotteryRotation>(_layout.m_LotteryRotationScript);
            }
            return _lotteryRotation;
        }
    }
    private LotteryScale _lotteryScale;
    public LotteryScale m_LotteryScaleScript {
        get {
            if (_lotteryScale == null) {
                _lotteryScale = Pool.GetComponent<LotteryScale>(_layout.m_LotteryScaleScript);
            }
            return _lotteryScale;
        }
    }
    public GameObject m_objLotteryEffect {
        get {
            return _layout.m_objLotteryEffect;
        }
    }

    private lotteryItem m_LotteryItem;
    public lotteryItem ItemData {
        get {
            return m_LotteryItem;
        }
        // The setter redraws the cell right away, so assigning a record, even the same one again,
        // refreshes every visual.
        set {
            m_LotteryItem = value;
            UpdateItem();
        }
    }

    //开始下落
    public void StartMove() {
        // This only enables the rotation component; its Init must still be called for it to have a
        // start point and delay.
        m_LotteryRotationScript.enabled = true;
    }

    private void UpdateItem() {
        // The conversion label is hidden on every refresh. ShowDetail turns it back on only when
        // ShowHeroToStone is true.
        if (m_labHeroToStone.enabled) {
            m_labHeroToStone.enabled = false;
        }
        // The ImageIcon is searched for once and cached. If no child has one, the icon update is
        // skipped and the search is tried again on the next refresh.
        if (imageIconScript == null) {
            imageIconScript = gameObject.GetComponentInChildren<ImageIcon>();
        }
        if (imageIconScript != null)
            imageIconScript.UpdateContent(m_LotteryItem.goodid);

        var entity = ItemManager.instance.GetGoodsEntity(m_LotteryItem.goodid);
        m_labName.text = entity.goods_name;
        // A count is shown only when it is above 1. For example, a count of 3 shows "3", while a
        // count of 1 or 0 leaves the label empty.
        sum.text = m_LotteryItem.count > 1 ? m_LotteryItem.count.ToString() : string.Empty;
        UIUtil.SetItemSprite(m_LotteryGoodsIcon, bgIcon, stoneIcon, entity);
        m_labHeroToStone.text = null;

        // The Backlight child is shown for quality 3 and above and hidden below 3. If the child is
        // missing, nothing happens.
        Transform t = UIUtil.GetChildByName<Transform>(gameObject, "Backlight");
        if (entity.quality >= 3) {
            if (t)
                t.gameObject.SetActive(true);
        }
        else {
            if (t)
                t.gameObject.SetActive(false);
        }
    }
    /// <summary>
    /// Replaces the goods icon with a chip sprite of the given grade and shows the stone overlay.
    /// The panel calls this when a drawn hero becomes soul stones.
    /// </summary>
    public void SetIcon(string spriteName, int grade) {
        UIUtil.SetChipSprite(m_LotteryGoodsIcon, bgIcon, spriteName, grade);
        stoneIcon.gameObject.SetActive(true);
    }

    public void SetHeroToStone(string str) {
        m_labHeroToStone.text = str;
    }
    private bool m_bShowHeroToStorn = false;
    public bool ShowHeroToStone {
        get {
            return m_bShowHeroToStorn;
        }
        set {
            m_bShowHeroToStorn = value;
        }
    }
    public void SetSumText(string sumStr) {
        // The label is enabled again first, because it may have been disabled earlier.
        if (!sum.enabled) {
            sum.enabled = true;
        }
        sum.text = sumStr;
    }

    /// <summary>
    /// Hiding disables both the name and the conversion label. Showing always enables the name, but
    /// enables the conversion label only when ShowHeroToStone is true; otherwise that label keeps
    /// its current state.
    /// </summary>
    public void ShowDetail(bool showTitle) {
        if (!showTitle) {
            m_labHeroToStone.enabled = false;
            m_labName.enabled = false;
        }
        else {
            m_labName.enabled = true;
            if (m_bShowHeroToStorn) {
                m_labHeroToStone.enabled = true;
            }

        }
    }

    public void ShowEffect(bool isShow) {
        // The effect object is optional in the layout, so a null one is ignored.
        if (m_objLotteryEffect != null) {
            m_objLotteryEffect.SetActive(isShow);
        }
    }

    ImageIcon imageIconScript = null;
}
