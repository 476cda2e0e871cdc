/*
 * Hero entry in the mercenary selection list. Setting data draws the hero's level, icon, centred
 * stars and grade frame. Heroes found in TreasureManager.AllMineHero are greyed out and cannot be
 * clicked. A click opens a confirmation alert, and its confirm callback sends DISPATCH_MERCENARY
 * with the hero's tplID and then hides the selection panel.
 */
using UnityEngine;
using Basic.Managers;
using PureMVC.Patterns;

public class SelectMercenaryItem : MonoBehaviour, IAsynPhalanxItem<HeroData>
{
    Layout_SelectHeroItem _mLayout;
    Layout_SelectHeroItem _layout { get { if (_mLayout == null) { _mLayout = GetComponent<Layout_SelectHeroItem>(); } return _mLayout; } } 
    UILabel txtLevel;
    UILabel txtGrade;
    UISprite imgPhoto;
    UISprite imgFrame;
    Phalanx phxStar;
    UILabel txtBusy;
    Vector3 _orgPhxStarX;
    Color32 grayColor = new Color32(128,128,128,255);
    HeroData _data;

    public HeroData data
    {
        get { return _data; }
        set
        {
            if (_data != value)
            {
                _data = value;
            }
            if (_data != null)
            {
                UpdateSelectHeroItem(_data);
            }
        }
    }

    void Awake()
    {
        txtLevel = UIUtil.GetChildByName<UILabel>(gameObject, "txtLevel", true);
        txtGrade = UIUtil.GetChildByName<UILabel>(gameObject, "txtGrade", true);
        imgPhoto = UIUtil.GetChildByName<UISprite>(gameObject, "imgHeroIcon", true);
        imgFrame = UIUtil.GetChildByName<UISprite>(gameObject, "imgFrame", true);
        phxStar = UIUtil.GetChildByName<Phalanx>(gameObject, "phxStar", true);
        txtBusy = UIUtil.GetChildByName<UILabel>(gameObject, "busyTxt", true);
        _orgPhxStarX = phxStar.transform.localPosition;
    }

    void OnEnable()
    {
        Pool.GetComponent<UIEventListener>(gameObject).onClick += _OnHeroIcon;
    }
    void OnDisable()
    {
        Pool.GetComponent<UIEventListener>(gameObject).onClick -= _OnHeroIcon;
    }
    void _OnHeroIcon(GameObject go)
    {
        Audio.PlayClickOk();
        Alert alert = Pool.GetUI<Alert>("GUI_Alert", true);
        string str = OTManager.Get("protect_time_min_limit");
        // Dispatch happens only through the alert's confirm callback; null is passed as the other
        // callback.
        alert.SetAlertInfo(str, _Dispatch, null);
    }

    void _Dispatch()
    {
        Facade.Instance.SendNotification("DISPATCH_MERCENARY", _data.tplID);
        Facade.Instance.SendNotification("HIDE_SELECT_MERCENARY_PANEL");
    }

    public void UpdateSelectHeroItem(HeroData heroData)
    {
        // Restores the active collider, the white tint and the hidden busy label first, so a
        // previous busy state does not carry over when the item is given another hero.
        txtBusy.gameObject.SetActive(false);
        gameObject.GetComponent<BoxCollider>().enabled = true;
        imgPhoto.color = Color.white;
        imgFrame.color = Color.white;
        txtLevel.text = heroData.dynamicData.level.ToString();
        imgPhoto.spriteName = heroData.icon;
        phxStar.Reset(1, heroData.dynamicData.star, heroData.dynamicData.star);
        Vector3 temp = phxStar.transform.localPosition;
        // Centres on (star - 1): spacing 20 and 3 stars shift the row 20 left of its stored
        // position.
        temp.x = _orgPhxStarX.x - phxStar.spacing * (heroData.dynamicData.star - 1) / 2;
        phxStar.transform.localPosition = temp;
        imgFrame.spriteName = "bk_yingxiong_" + HeroManager.instance.GetHeroGradeColor(heroData.dynamicData.grade).ToString().PadLeft(2, '0');
        // With its collider off, a busy hero's item receives no clicks, so _OnHeroIcon cannot open
        // the alert.
        if (TreasureManager.Instance.AllMineHero.ContainsKey(heroData.tplID))
        {
            imgFrame.color = grayColor;
            txtBusy.gameObject.SetActive(true);
            gameObject.GetComponent<BoxCollider>().enabled = false;
            imgPhoto.color = grayColor;
        }
    }
}
