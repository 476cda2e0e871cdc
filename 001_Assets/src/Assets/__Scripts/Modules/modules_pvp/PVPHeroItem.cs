/*
 * Fills a hero slot from a Player_pet_list entry: icon looked up through HeroManager, a star row
 * rebuilt with the hero's star count, level text and a grade-frame sprite. The star row's starting
 * local position is captured once in OnEnable and used as the centre for every later update, so
 * the row stays centred whatever the star count.
 */
using UnityEngine;
using PureMVC.Patterns;
using PureMVC.Interfaces;


public class PVPHeroItem : MonoBehaviour
{
	private Layout_PVPHeroItem _mLayout;
	private Layout_PVPHeroItem _layout
	{
		get
		{
			if (_mLayout == null)
			{
				_mLayout = this.GetComponent<Layout_PVPHeroItem>();
			}
			return _mLayout;
		}
	}
	//英雄图标
	public UISprite pngHeroIcon
	{
		get
		{
			return _layout.pngHeroIcon;
		}
	}
	//英雄星数
	public Phalanx goStar
	{
		get
		{
			return _layout.goStar;
		}
	}
	//英雄等级
	public UILabel txtHeroLevel
	{
		get
		{
			return _layout.txtHeroLevel;
		}
	}
	//英雄阶数
	public UISprite pngHeroGrade
	{
		get
		{
			return _layout.pngHeroGrade;
		}
	}
	//阶数等级
	public UILabel txtGradeLevel
	{
		get
		{
			return _layout.txtGradeLevel;
		}
	}
	//星星宽度
	public int starWidth
	{
		get
		{
			return _layout.starWidth;
		}
	}

	/// <summary>
	/// Captured on first enable only; each update places the row relative to this point, so
	/// repeated updates never pile up offsets.
	/// </summary>
	private Vector3 _starInitPos;	//标准版星星的中间点
	private bool _starInitPosSet;
	void OnEnable()
	{
		if (!_starInitPosSet)
		{
			_starInitPos = goStar.transform.localPosition;
			_starInitPosSet = true;
		}
	}
	public void UpdatePVPHeroItem(NetProtocol.Player_pet_list heroList)
	{
		Log.Debug ("hero list: "+ heroList.cfg_pet_id.ToString ());
		pngHeroIcon.spriteName = HeroManager.instance.GetAllHeroByPetid (heroList.cfg_pet_id).icon;
		goStar.Reset (1, heroList.star, heroList.star);
		// Shifts left by half of the extra stars' width to keep the row centred: e.g. 3 stars with
		// starWidth 30 move x left by (3-1)*30/2 = 30.
		goStar.transform.localPosition = new Vector3 (_starInitPos.x - (heroList.star - 1) * starWidth / 2, _starInitPos.y, _starInitPos.z);
		txtHeroLevel.text = heroList.hero_level.ToString();
		// The grade colour value is padded to two digits: e.g. 3 becomes "bk_yingxiong_03".
		pngHeroGrade.spriteName = "bk_yingxiong_" + HeroManager.instance.GetHeroGradeColor (heroList.grade).ToString().PadLeft(2,'0');
	}
}
