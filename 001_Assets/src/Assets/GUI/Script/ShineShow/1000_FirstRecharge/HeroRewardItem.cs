/*
 * Shows one reward item. UpdateContent resolves a goods id to an entity, sets its sprites and
 * count label, and for type 6 lays out a centered star row from the hero's base star count.
 * Clicking opens the rewards info panel with the entity shown last; Start adds the click handler
 * and OnDestroy removes it.
 */
using UnityEngine;
using Basic.Managers;

public class HeroRewardItem : MonoBehaviour
{
    private Layout_HeroRewardItem _mLayout;
    private Layout_HeroRewardItem _layout
    {
        get
        {
            if (_mLayout == null)
                _mLayout = GetComponent<Layout_HeroRewardItem>();

            return _mLayout;
        }
    }

    new public UISprite frame
    {
        get
        {
            return _layout.frame;
        }
    }

    public UISprite icon
    {
        get
        {
            return _layout.icon;
        }
    }

    public UISprite part
    {
        get
        {
            return _layout.part;
        }
    }

    public UILabel numLabel
    {
        get
        {
            return _layout.numLabel;
        }
    }
    public Phalanx stars
    {
        get
        {
            return _layout.stars;
        }
    }

    private GoodsEntity _showingGoods;
    public GoodsEntity showingGoods { get { return _showingGoods; } private set { _showingGoods = value; } }

    /// <summary>
    /// The star row's original x, captured on first use, so every later recentering starts from the
    /// same point rather than from the already shifted position.
    /// </summary>
    private float? _starsBaseX;

    void Start()
    {
        Pool.GetComponent<UIEventListener>(this).onClick += OnClickItem;
    }

    void OnDestroy()
    {
        Pool.GetComponent<UIEventListener>(this).onClick -= OnClickItem;
    }

    private void OnClickItem(GameObject go)
    {
        Audio.PlayClickOk();
        Pool.GetUI("GUI_NewActivityRewardsItemInfoPanel").GetComponent<NewActivityRewardsItemInfoPanel>().UpdateContent(showingGoods);
    }

    public void UpdateContent(GoodsSpec gs)
    {
        var item = ItemManager.instance.GetGoodsEntity(gs.goodsId);
        showingGoods = item;
        // An unknown id leaves showingGoods null and returns before any sprite or label is
        // touched.
        if (item == null) return;
        UIUtil.SetItemSprite(icon, frame, part, item);

        string numberLabel = string.Empty;
        // Amounts of 1000 or more are shown in thousands through the localized key, using integer
        // division, so 2500 becomes 2.
        if (gs.num < 1000)
        {
            numberLabel = gs.num.ToString();
        }
        else
        {
            numberLabel = OTManager.Get("new_activity_rewards_num_k", (gs.num / 1000).ToString());
        }

        if (item.type == 6 && stars != null)
        {
            stars.gameObject.SetActive(true);
            HeroData heroData = HeroManager.instance.GetAllHeroByPetid(item.subtype);
            int count = heroData.baseStar;
            stars.Reset(1, count, count);
            Vector3 pho = stars.transform.localPosition;
            if (!_starsBaseX.HasValue)
                _starsBaseX = stars.transform.localPosition.x;
            int midlePosition = (int)_starsBaseX.Value;
            // Shifts the row left by half its span so it is centered on the base x; for example,
            // three stars with spacing 20 move the row 20 to the left.
            pho.x = midlePosition - (stars.spacing * (count - 1) / 2);
            stars.transform.localPosition = pho;
        }


        numLabel.text = numberLabel;
    }
}
