using UnityEngine;
using ClientServerCommon;
using JaldeLio;
using WoW;
using JaldeLio.Table;

/// <summary>
/// Hero skill slot in battle. It holds health, energy and mid-health sliders, a hero sprite and
/// button, grade and star widgets, a skills text label, and a midHpSpeed float. Several GameObjects
/// are kept as they stand: goEnergy, goBaoQi, goBlood, heroItem, siJiaoKuang and waitFX.
/// </summary>
public class Layout_HeroSkillItem : MonoBehaviour
{
	public Phalanx phalanx;
	public UISlider barHealth;
	public UISlider barEnergy;
	public UISlider barHealthMid;
	public UISprite imgHero;
	public UIButton mBtn;
	public UISprite imgGrade;
	public UILabel txtGradeLevel;
	public Phalanx phxStar;
	public UILabel skillsText;
	public float midHpSpeed;
	public GameObject goEnergy;
	public GameObject goBaoQi;
	public GameObject goBlood;
	public GameObject heroItem;
	public GameObject siJiaoKuang;
	public GameObject waitFX;
	
}
