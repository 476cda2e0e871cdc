/*
 * Fills one of the player's own defence-hero slots from a HeroData: icon, level, grade frame and a
 * fixed set of star objects. Awake hides every star so a slot shows none before its first update,
 * and each update turns on exactly as many stars as the hero has.
 */
using UnityEngine;
using System.Collections.Generic;
using PureMVC.Patterns;
using PureMVC.Interfaces;

public class PVPMyDefenseHero : MonoBehaviour
{
	private Layout_PVPMyDefenseHero _mLayout;
	private Layout_PVPMyDefenseHero _layout
	{
		get
		{
			if (_mLayout == null)
			{
				_mLayout = this.GetComponent<Layout_PVPMyDefenseHero>();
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
	public List<GameObject> goStar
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

	void Awake()
	{
		for (int i = 0; i < goStar.Count; ++i) {
			goStar [i].SetActive (false);
		}
	}
	
	public void UpdatePVPMyDefenseHero(HeroData heroList)
	{
		// A null hero only logs and returns, leaving the slot showing what it had before.
		if (heroList == null)
		{
			Log.Debug ("heroList == null");
			return;
		}
		pngHeroIcon.spriteName = heroList.icon;
		for (int i = 0; i < goStar.Count; ++i) {
			// Turns on the first star-count objects: e.g. 3 stars with 5 objects turns on indices
			// 0–2; a count above the list size turns them all on.
			goStar [i].SetActive (i < heroList.dynamicData.star);
		}
		txtHeroLevel.text = heroList.dynamicData.level.ToString();
		pngHeroGrade.spriteName = "bk_yingxiong_" + HeroManager.instance.GetHeroGradeColor (heroList.dynamicData.grade).ToString().PadLeft(2,'0');
	}
}
