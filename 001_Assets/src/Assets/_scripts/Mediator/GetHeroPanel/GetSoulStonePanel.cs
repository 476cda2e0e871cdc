/*
 * Soul stone source popup for the hero currently selected in HeroMediator. UpdateSoulStonePanel
 * picks the owned or catalogue hero record, shows its name, owned versus needed soul stones and
 * chip icon, then either fills the phalanx with one GetSoulStoneItem per drop stage or, when there
 * are none, shows a text naming the shop that sells it. The last isExist argument is stored so
 * OnEnable redraws in the same mode whenever the panel is shown again. Both close buttons send a
 * hide notification instead of closing the panel directly.
 */
using UnityEngine;
using PureMVC.Interfaces;
using PureMVC.Patterns;
using NetProtocol;
using Basic;
using Basic.Managers;

/// <summary>
/// 获得碎片界面
/// </summary>
public class GetSoulStonePanel : Panel
{
    #region layout
    private Layout_GetSoulStonePanel _mLayout;
    private Layout_GetSoulStonePanel _layout
    {
        get
        {
            if (_mLayout == null)
            {
                _mLayout = GetComponent<Layout_GetSoulStonePanel>();
            }
            return _mLayout;
        }
    }
    public Phalanx phalanx
    { get { return _layout.phalanx; } }
    public UIButton btnClose
    { get { return _layout.btnClose; } }
    public UILabel txtHeroName
    { get { return _layout.txtHeroName; } }
    public UILabel txtSoulStoneNum
    { get { return _layout.txtSoulStoneNum; } }
    public UISprite pngHero
    { get { return _layout.pngHero; } }
    public UISprite pngGrade
    { get { return _layout.pngGrade; } }
    public UILabel show
    { get { return _layout.show; } }
    public UIButton close
    { get { return _layout.close; } }
    #endregion layout

    private HeroData _heroData;

    /// <summary>
    /// Mode remembered for OnEnable; starts false, so an enable before any call shows the catalogue
    /// hero.
    /// </summary>
    private bool _isExist = false;

    protected override void _PreStart()
    {

    }

    protected override void _Init()
    {
        // The shop text starts hidden and is turned on only by the no-stage branch of
        // UpdateSoulStonePanel.
        show.gameObject.SetActive(false);
        Pool.GetComponent<UIEventListener>(btnClose).onClick += _OnBtnCloseClick;
        Pool.GetComponent<UIEventListener>(close).onClick += _OnBtnCloseClick;
    }

    protected override void _Dispose()
    {
        Pool.GetComponent<UIEventListener>(btnClose).onClick -= _OnBtnCloseClick;
        Pool.GetComponent<UIEventListener>(close).onClick -= _OnBtnCloseClick;
        _heroData = null;
    }

    private void _OnBtnCloseClick(GameObject go)
    {
        Facade.Instance.SendNotification("HIDE_HERO_SOULSTONE_SOURCE", null);
        Audio.PlayClickClose();
    }


    private void OnEnable()
    {
        base.OnEnable();
        UpdateSoulStonePanel(_isExist);
        Debug.Log("get soul stone panel on enable");

    }
    /// <summary>
    /// 获取碎片
    /// </summary>
    /// <param name="isExist">true 拥有的碎片</param>
    public void UpdateSoulStonePanel(bool isExist)
    {
        _isExist = isExist;
        if (isExist)
        {//拥有的英雄
            _heroData = HeroManager.instance.GetHeroByPetid(HeroMediator.currentHeroTplID);

        }
        else
        {//没有获得的英雄
            _heroData = HeroManager.instance.GetAllHeroByPetid(HeroMediator.currentHeroTplID);
        }

        txtHeroName.text = _heroData.name;

        // Target count: birthSoulStone for an unowned hero, otherwise the amount for the next
        // star, or 0 when no entry exists; an owned 2-star hero needs needSoulStone[2].
        int needSoulStone = _heroData.dynamicData == null ? _heroData.birthSoulStone :
            (_heroData.dynamicData.star < _heroData.needSoulStone.Count ? _heroData.needSoulStone[_heroData.dynamicData.star] : 0);
        int hasSoulStone = ItemManager.instance.GetGoodsNum(_heroData.soulStoneTplID);
        // The owned count turns red when it is below the target and green otherwise.
        string colorStoneTxt = needSoulStone > hasSoulStone ? "[FF0000]" : "[72ff00]";
        // The text reads (owned/needed), for example (12/30), with the owned part coloured.
        if (_heroData.dynamicData == null)
            txtSoulStoneNum.text =
                string.Format("(" + colorStoneTxt + "{0}[-]/{1})", ItemManager.instance.GetGoodsNum(_heroData.soulStoneTplID),
                _heroData.birthSoulStone);
        else
        {
            // Owned heroes at five stars or more get an empty count text.
            if (_heroData.dynamicData != null)
                txtSoulStoneNum.text = _heroData.dynamicData.star < 5 ?
                    string.Format("(" + colorStoneTxt + "{0}[-]/{1})",
                    ItemManager.instance.GetGoodsNum(_heroData.soulStoneTplID),
                    _heroData.needSoulStone[_heroData.dynamicData.star]) :
                    string.Empty;
        }

        // The chip icon uses the hero's icon framed by the soul stone item's quality.
        UIUtil.SetChipSprite(pngHero, pngGrade, _heroData.icon, ItemManager.instance.GetGoodsEntity(_heroData.soulStoneTplID).quality, false);
        // Drop stages are read from the goods entity keyed by the hero's template id.
        GoodsEntity ges = ItemManager.instance.GetGoodsEntity(_heroData.tplID);
        if (ges.dungeon.Length > 0)
        {
            // Resizes the phalanx to one item per stage; each item gets its stage id and works out
            // its own open state.
            phalanx.Reset(ges.dungeon.Length, 1, ges.dungeon.Length);
            for (int i = 0; i < ges.dungeon.Length; ++i)
            {
                Pool.GetComponent<GetSoulStoneItem>(phalanx.items[i]).UpdateItem(ges.dungeon[i]);
            }
        }
        else
        {
            //无关卡 从商店获得
            global::ShopCommodity.ShopType shopType = ShopGoodsManager.instance.GetShopTypeOfGoods(ges);
            // SHOP_NONE means no shop sells these soul stones, so the not-dropped text is shown
            // instead.
            if (shopType != ShopCommodity.ShopType.SHOP_NONE)
            {
                show.text = OTManager.Get("soul_stone_drop_from_shop", ShopGoodsManager.instance.GetShopNameByShopType(shopType));
            }
            else
            {
                show.text = OTManager.Get("soul_stone_not_drop");
            }
            show.gameObject.SetActive(true);
        }

    }




}
