/*
 * Draws one hero slot of a treasure defence team: level, icon, grade frame, centred star row, and
 * a health bar or dead label. The caller fills everything through UpdateHero. Its flags select
 * whether health comes from the hero data or is shown as full, or whether the bar is hidden.
 */
using UnityEngine;

public class TreasureDefHeroItem : MonoBehaviour {
    private const int SPACE = 16;
    private UILabel _txtLevel;
    private UILabel _txtDead;
    private UISprite _imgHeroIcon;
    private UISprite _imgGrade;
    private UISprite _imgBlood;
    private Transform _goBloodParent;
    private Transform _startParent;

    void Awake() {
        _InitReference();
    }

    private void _InitReference() {
        _txtLevel = UIUtil.GetChildByName<UILabel>(gameObject, "txtLevel");
        _txtDead = UIUtil.GetChildByName<UILabel>(gameObject, "txtDead");
        _imgHeroIcon = UIUtil.GetChildByName<UISprite>(gameObject, "imgHeroIcon");
        _imgGrade = UIUtil.GetChildByName<UISprite>(gameObject, "imgGrade");
        _goBloodParent = UIUtil.GetChildByName<Transform>(gameObject, "BloodParent", true);
        _imgBlood = UIUtil.GetChildByName<UISprite>(_goBloodParent.gameObject, "imgBlood");
        _startParent = UIUtil.GetChildByName<Transform>(gameObject, "StarParent");
    }

    public void UpdateHero(NetProtocol.EnemyHeroList enemyHero, bool isMine, bool isMyHero = false) {
        _txtLevel.text = enemyHero.heroLevel.ToString();
        _imgHeroIcon.spriteName = HeroManager.instance.GetAllHeroByPetid(enemyHero.heroTplId).icon;
        // The grade colour number is zero-padded to two digits, e.g. 3 becomes "bk_yingxiong_03".
        _imgGrade.spriteName = "bk_yingxiong_" + HeroManager.instance.GetHeroGradeColor(enemyHero.heroGrade).ToString().PadLeft(2, '0');
        // All stars are hidden first so a hero with fewer stars than the previous one leaves no
        // extras visible. StarParent needs at least heroStar children for the loop below.
        foreach (Transform child in _startParent) {
            child.gameObject.SetActive(false);
        }
        for (int i = 0; i < enemyHero.heroStar; i++) {
            GameObject star = _startParent.GetChild(i).gameObject;
            star.SetActive(true);
            // Centres the stars around x = 0. With 3 stars and SPACE 16, x = -16 + 16i, giving
            // -16, 0 and 16.
            star.transform.localPosition = new Vector3(-SPACE / 2f * (enemyHero.heroStar - 1) + SPACE * i, 0, 0);
        }
        // Hides the health bar and returns early, leaving the dead label and icon tint as they
        // were.
        if (isMyHero) {
            _goBloodParent.gameObject.SetActive(false);
            return;
        }
        if (isMine) {
            _txtDead.gameObject.SetActive(false);
            _goBloodParent.gameObject.SetActive(true);
            _imgHeroIcon.color = Color.white;
            _imgBlood.fillAmount = 1;
        } else {
            // A current hp of 0 greys the icon and shows the dead label. A value of -1 is drawn as
            // a full bar. Any other value is the ratio to max hp, e.g. 300/1200 = 0.25.
            if (enemyHero.heroCurrentHp == 0) {
                _txtDead.gameObject.SetActive(true);
                _goBloodParent.gameObject.SetActive(false);
                _imgHeroIcon.color = Color.gray;
            } else {
                _txtDead.gameObject.SetActive(false);
                _goBloodParent.gameObject.SetActive(true);
                _imgHeroIcon.color = Color.white;
                if (enemyHero.heroCurrentHp == -1) {
                    _imgBlood.fillAmount = 1;
                } else {
                    _imgBlood.fillAmount = (float)enemyHero.heroCurrentHp / enemyHero.heroMaxHp;
                }
            }
        }
    }
}
