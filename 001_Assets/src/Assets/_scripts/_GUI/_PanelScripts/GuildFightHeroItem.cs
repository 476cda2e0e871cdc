/*
 * Fills one hero slot of the guild fight screen from either a PlayerHero or a GuildMercenary:
 * icon, star row, level, grade frame and, for player heroes only, an HP bar with a dead marker.
 * Widgets come from a Layout_GuildFightHeroItem on the same GameObject, fetched on first use, plus
 * one child label found by name. Awake must run before UpdateContent, because the star row is
 * placed relative to the position captured there.
 */
using UnityEngine;
using Basic.Config;
using Basic.Managers;
using NetProtocol;
using PureMVC.Patterns;

public class GuildFightHeroItem : MonoBehaviour
{
    private Layout_GuildFightHeroItem _mLayout;
    private UILabel _txtDeadIndicator;
	
	private Layout_GuildFightHeroItem _layout
	{
        get
        {
            if(_mLayout == null)
            {
                _mLayout = GetComponent<Layout_GuildFightHeroItem>();
            }
			return _mLayout;
		}
	}

	public UISprite pngHeroIcon	{
        get	{
			return _layout.pngHeroIcon;
		}
	}

	public Phalanx goStar	{
        get	{
			return _layout.goStar;
		}
	}

	public UILabel txtHeroLevel	{
        get	{
			return _layout.txtHeroLevel;
		}
	}

	public UISprite pngHeroGrade	{
        get	{
			return _layout.pngHeroGrade;
		}
	}

	public UISprite hpSlider	{
		get	{
			return _layout.hpSlider;
		}
	}
	
	public UILabel txtGradeLevel	{
		get	{
			return _layout.txtGradeLevel;
		}
	}

    public int starWidth{
        get{
            return _layout.starWidth;
        }
    }

    public GameObject content{
        get{
            return _layout.content;
        }
    }
	
	public UILabel txtDeadIndicator	{
		get	{
			if(null == _txtDeadIndicator)	{
				_txtDeadIndicator = UIUtil.GetChildByName<UILabel>(gameObject,"deadIndicator",true);
			}
			return _txtDeadIndicator;
		}
	}
    
    private Vector3 _starInitPos;

    /// <summary>
    /// The star row's starting local position is stored once, so each UpdateContent offsets from a
    /// fixed point rather than from the previous offset.
    /// </summary>
    public void Awake()
    {
        _starInitPos = goStar.transform.localPosition;
    }

    public void UpdateContent(PlayerHero hero){
        pngHeroIcon.spriteName = HeroManager.instance.GetAllHeroByPetid(hero.cfg_id).icon;
        goStar.Reset(1,(int)hero.star,(int)hero.star);
        // Moves the star row left by half a star width for every star past the first; e.g. 3 stars
        // with starWidth 20 move x left by 20.
        goStar.transform.localPosition = new Vector3(_starInitPos.x - (hero.star-1)*starWidth/2,_starInitPos.y,_starInitPos.z);
        txtHeroLevel.text = hero.level.ToString();
        // The frame sprite name is the prefix plus the grade color padded to two digits, so color
        // 3 gives bk_yingxiong_03.
        pngHeroGrade.spriteName = "bk_yingxiong_" + HeroManager.instance.GetHeroGradeColor(hero.color).ToString().PadLeft(2, '0');
        if(txtGradeLevel)
        {
            txtGradeLevel.text = string.Empty;
        }
        _SetHp(hero.hp,hero.hp_limit);
    }

    /// <summary>
    /// Shows the same fields as the PlayerHero overload, keyed by petId and grade, but never calls
    /// _SetHp, so the HP bar and dead marker keep whatever state they already had.
    /// </summary>
    public void UpdateContent(GuildMercenary hero)
    {
        pngHeroIcon.spriteName = HeroManager.instance.GetAllHeroByPetid(hero.petId).icon;
        goStar.Reset(1,(int)hero.star,(int)hero.star);
        goStar.transform.localPosition = new Vector3(_starInitPos.x - (hero.star-1)*starWidth/2,_starInitPos.y,_starInitPos.z);
        txtHeroLevel.text = hero.level.ToString();
        pngHeroGrade.spriteName = "bk_yingxiong_" + HeroManager.instance.GetHeroGradeColor(hero.grade).ToString().PadLeft(2, '0');
        if(txtGradeLevel)
        {
            txtGradeLevel.text = string.Empty;
        }
    }

    private void _SetHp(float nowHp, float maxHp)
    {
        float value = 0f;
        // An HP of -1 fills the bar completely; otherwise the fill is the plain ratio, e.g. 300 of
        // 1200 gives 0.25.
        if(nowHp == -1)
        {
            value = 1f;
        }
        else
        {
            value = nowHp/maxHp;
        }
        hpSlider.fillAmount = value;
        // Exactly zero HP shows the dead label and grays the icon; any other value, including -1,
        // restores the normal look.
        if(nowHp == 0)
        {
            txtDeadIndicator.gameObject.SetActive(true);
            pngHeroIcon.color = Color.gray;
        }else{
            txtDeadIndicator.gameObject.SetActive(false);
            pngHeroIcon.color = Color.white;
        }
    }
}
