/*
 * Shows one lottery hero slot. Setting lotteryHeroId looks up the goods entry and puts its icon on
 * the head sprite. On the first qualifying assignment it also fills and centres a row of star
 * sprites from the hero's base star count. Awake finds the child widgets and hooks the press
 * listener, which OnDestroy removes. Pressing the slot sends a notification carrying its id to
 * show tips, and releasing sends one to hide them.
 */
using UnityEngine;
using PureMVC.Patterns;

public class LotteryHero : MonoBehaviour {

    private UISprite _imgHead;
    private UISprite _imgBorder;
    private Phalanx _starPhalanx;
    private int _lottryHeroId;
    private int HEROTYPE = 6;
    /// <summary>
    /// Cleared after the first star layout so the row is built and shifted only once. Running it
    /// again would move the row left a second time from its already shifted position.
    /// </summary>
    private bool isSet = true;

    void Awake() {
        if (null == _starPhalanx) {
            _starPhalanx = UIUtil.GetChildByName<Phalanx>(this.gameObject, "NewstarParent", true);
        }
        if (null == _imgHead) {
            _imgHead = UIUtil.GetChildByName<UISprite>(this.gameObject, "imghead", true);
        }
        if (null == _imgBorder) {
            _imgBorder = UIUtil.GetChildByName<UISprite>(this.gameObject, "imgborder", true);
        }
        Pool.GetComponent<UIEventListener>(gameObject).onPress += _OnPressShow;
    }

    void OnEnable() {

    }

    void OnDestroy() {
        Pool.GetComponent<UIEventListener>(gameObject).onPress -= _OnPressShow;
    }

    public int lotteryHeroId {
        get {
            return _lottryHeroId;
        }
        set {
            _lottryHeroId = value;
            // An id of 0 only stores the value and leaves the icon and stars untouched.
            if (_lottryHeroId != 0) {
                GoodsEntity goodsEntity = ItemManager.instance.GetGoodsEntity(_lottryHeroId);
                _imgHead.spriteName = goodsEntity.icon;
                // For type 6 the hero is looked up by the goods subtype; for type 3 below, it is
                // looked up by the goods id itself.
                if (goodsEntity.type == 6 && isSet && _starPhalanx != null) {
                    isSet = false;
                    HeroData heroData = HeroManager.instance.GetAllHeroByPetid(goodsEntity.subtype);
                    if (heroData != null) {
                        int count = heroData.baseStar;
                        _starPhalanx.Reset(1, count, count);
                        Vector3 pos = _starPhalanx.transform.localPosition;
                        // Centres the row by moving it left by half its span. For example, spacing
                        // 20 and 4 stars shift x by 20*3/2 = 30. The current x is truncated to an
                        // integer first.
                        pos.x = (int)(_starPhalanx.transform.localPosition.x) - (_starPhalanx.spacing * (count - 1)) / 2;
                        _starPhalanx.transform.localPosition = pos;
                    }
                } else if (goodsEntity.type == 3 && isSet && _starPhalanx != null) {
                    isSet = false;
                    HeroData heroData = HeroManager.instance.GetAllHeroByPetid(_lottryHeroId);
                    if (heroData != null) {
                        int count = heroData.baseStar;
                        _starPhalanx.Reset(1, count, count);
                        Vector3 pos = _starPhalanx.transform.localPosition;
                        pos.x = (int)(_starPhalanx.transform.localPosition.x) - (_starPhalanx.spacing * (count - 1)) / 2;
                        _starPhalanx.transform.localPosition = pos;
                    }
                }
            }
        }
    }

    private void _OnPressShow(GameObject go, bool state) {
        if (state) {
            // The id is read from the pressed object's LotteryHero component rather than from this
            // instance's field.
            LotteryHero lotteryHero = go.GetComponent<LotteryHero>();
            NetProtocol.LotteryShowHeroTipInfo info = new NetProtocol.LotteryShowHeroTipInfo();
            info.heroId = lotteryHero.lotteryHeroId;
            Facade.Instance.SendNotification("SHOW_LOTTERY_HERO_TIPS", info);
        } else {
            Facade.Instance.SendNotification("HIDE_LOTTERY_HERO_TIPS");
        }
    }
}
