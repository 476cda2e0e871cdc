/*
 * Fills a hero detail view from a goods id. Assigning lotteryHeroShowId sets the name, description
 * and icon, frame and part sprites for any goods, and for hero-type goods also rebuilds and
 * centres the star row. The widgets come from a Layout_LotteryHeroShow on the same object, fetched
 * once and cached.
 */
using UnityEngine;


public class LotteryHeroShow : MonoBehaviour {
    private Layout_LotteryHeroShow _mLayout;
    private int _lotteryHeroShowId;
    private int HEROTYPE = 6;


    /// <summary>
    /// Fetches the layout on first access and caches it for the wrapper properties below.
    /// </summary>
    private Layout_LotteryHeroShow _layout {
        get {
            if (_mLayout == null) {
                _mLayout = GetComponent<Layout_LotteryHeroShow>();
            }

            return _mLayout;
        }
    }

    public UISprite heroIcon {
        get { return _layout.heroIcon; }
    }
    public UILabel heroName {
        get { return _layout.heroName; }
    }
    public UILabel heroDesc {
        get { return _layout.heroDesc; }
    }
    public UISprite imgPart {
        get { return _layout.imgPart; }
    }
    public UISprite imgFrame {
        get { return _layout.imgFrame; }
    }
    public Phalanx phxStar {
        get { return _layout.phxStar; }
    }

    public int lotteryHeroShowId {
        set {
            _lotteryHeroShowId = value;
            GoodsEntity goodsEntity = ItemManager.instance.GetGoodsEntity(_lotteryHeroShowId);
            if (goodsEntity.type == HEROTYPE) {
                HeroData heroData = HeroManager.instance.GetAllHeroByPetid(goodsEntity.subtype);
                if (heroData != null) {
                    int count = heroData.baseStar;
                    phxStar.Reset(1, count, count);
                    Vector3 pos = phxStar.transform.localPosition;
                    // Moves the row left by half its span so it sits centred; for example, 5 stars
                    // at spacing 10 move 10*4/2 = 20.
                    pos.x = (int)(phxStar.transform.localPosition.x) - (phxStar.spacing * (count - 1)) / 2;
                    phxStar.transform.localPosition = pos;
                }
            }
            heroName.text = goodsEntity.goods_name;
            heroDesc.text = goodsEntity.desc1;
            UIUtil.SetItemSprite(heroIcon, imgFrame, imgPart, goodsEntity, false);
        }
    }
}
