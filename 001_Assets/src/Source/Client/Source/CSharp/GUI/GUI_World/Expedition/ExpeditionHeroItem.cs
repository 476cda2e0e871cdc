/*
 * Fills one hero slot from an EnemyHeroList record: icon, a centred row of stars, level, grade
 * frame, and either an HP bar or a dead marker. The layout component is looked up once and cached,
 * and each public property reads through it. UpdateExpeditionHeroItem leaves the slot as it was
 * when given a null record, and it can be called again on the same slot because it hides every
 * star before showing the needed ones.
 */
using System.Collections.Generic;
using UnityEngine;
using Basic;
using Basic.Managers;
using NetProtocol;
public class ExpeditionHeroItem : MonoBehaviour
{
    
    /// <summary>
    /// Pixel gap between stars; the -8 offset used below is half of it, which centres the row on
    /// zero.
    /// </summary>
    private const int SPACE = 16;
    private Layout_ExpeditionHeroItem _mLayout;
    
    private Layout_ExpeditionHeroItem _layout
    {
        get
        {
            if (_mLayout == null)
            {
                _mLayout = GetComponent<Layout_ExpeditionHeroItem>();
            }
            return _mLayout;
        }
    }

    public UISprite pngHeroIcon
    {
        get
        {
            return _layout.pngHeroIcon;
        }
    }

    public List<GameObject> goStar
    {
        get
        {
            return _layout.goStar;
        }
    }

    public UILabel txtHeroLevel
    {
        get
        {
            return _layout.txtHeroLevel;
        }
    }

    public UISprite pngHeroGrade
    {
        get
        {
            return _layout.pngHeroGrade;
        }
    }

    public UISprite pngBlood
    {
        get
        {
            return _layout.pngBlood;
        }
    }

    public GameObject goIsDead
    {
        get
        {
            return _layout.goIsDead;
        }
    }

    public GameObject goBloodParent
    {
        get
        {
            return _layout.goBloodParent;
        }
    }

    public UILabel txtGradeLevel
    {
        get
        {
            return _layout.txtGradeLevel;
        }
    }

    public void UpdateExpeditionHeroItem(EnemyHeroList heroList, bool isShowBlood = false)
    {
        if (heroList != null)
        {
            // Hiding all stars first keeps a reused slot from showing leftover stars when the new
            // hero has fewer.
            goStar.ForEach(delegate(GameObject item) {
                item.SetActive(false);
            });
            pngHeroIcon.spriteName = HeroManager.instance.GetAllHeroByPetid(heroList.heroTplId).icon;
            // heroStar must not exceed goStar.Count, since goStar is indexed directly.
            for (int i = 0; i < heroList.heroStar; i++)
            {
                goStar[i].SetActive(true);
                // Centres the stars: for heroStar 3 the x positions are -16, 0 and 16; for
                // heroStar 1 the single star sits at 0.
                goStar[i].transform.localPosition = new Vector3(-8 * (float)(heroList.heroStar - 1) + SPACE * (float)i, 0, 0);
            }
            txtHeroLevel.text = heroList.heroLevel.ToString();
            // The grade colour's text is left-padded to two digits, so a value of 3 gives the
            // sprite "bk_yingxiong_03".
            pngHeroGrade.spriteName = "bk_yingxiong_" + HeroManager.instance.GetHeroGradeColor(heroList.heroGrade).ToString().PadLeft(2, '0');
            // Zero current HP marks the hero dead: the dead marker shows, the bar is hidden and
            // the icon is greyed.
            if (heroList.heroCurrentHp == 0)
            {
                goIsDead.SetActive(true);
                goBloodParent.SetActive(false);
                pngHeroIcon.color = Color.gray;
            }
            else
            {
                goIsDead.SetActive(false);
                goBloodParent.SetActive(true);
                pngHeroIcon.color = Color.white;
                // A current HP of -1 is drawn as a full bar rather than used in a ratio.
                if (heroList.heroCurrentHp == -1)
                {
                    pngBlood.fillAmount = 1;
                }
                else
                {
                    // The float cast avoids integer division; 300 of 1200 HP gives a fill of 0.25.
                    pngBlood.fillAmount = (float)heroList.heroCurrentHp / heroList.heroMaxHp;
                }
            }
        }
    }
}
