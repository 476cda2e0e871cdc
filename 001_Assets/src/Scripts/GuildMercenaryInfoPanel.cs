/*
 * Popup that shows another player's mercenary: the owner's name, icon, level and frame, plus the
 * hero's animated model, six equipment slots, stars, type, name frame, power, level and
 * experience. UpdateHeroDetailedInfoItem fills all of this from one GuildMercenaryDetailInfoDown,
 * building _heroData through HeroManager. Three toggle buttons (detail, skill, atlas) each open
 * one sub-panel by notification and hide the other two. _isDetail, _isSkill and _isAltas track
 * which one is open; true means that sub-panel is closed. Opening the panel toggles the atlas
 * once, and closing hides the main panel and all three sub-panels.
 */
using UnityEngine;
using System.Collections.Generic;
using PureMVC.Interfaces;
using PureMVC.Patterns;
using Basic;
using Basic.Managers;
using EventType = Basic.Events.EventType;
using NetProtocol;

public class GuildMercenaryInfoPanel : Panel
{
	/// <summary>
	/// 最高进阶级别
	/// </summary>
	private const int MAX_GRADE = 10;
	/// <summary>
	/// 最高星星级别
	/// </summary>
	private const int MAX_STAR = 5;
	/// <summary>
	/// 一次进阶的传奇币消耗数
	/// </summary>
	public const  int COSTOFEVOLUTION = 100000;
	
	//   -> common
	/// <summary>公用关闭按钮</summary>
	private UIButton _btnClose;
	/// <summary>公用界面中的英雄类型</summary>
	public UISprite	pngHeroType;
	/// <summary>公用界面中的英雄 名字</summary>
	public UILabel txtHeroName;
	/// <summary>英雄名字的框</summary>
	public UISprite heroNameFrame;
	/// <summary>战斗力</summary>
	public UILabel txtFightPower;
	/// <summary>等级</summary>
	public UILabel txtLevel;
	/// <summary>经验</summary>
	public UILabel txtExperience;

	/// <summary>玩家等级</summary>
	public UILabel txtPlayerLevel;
	/// <summary>玩家名字</summary>
	public UILabel txtPlayerName;
	/// <summary>玩家头像</summary>
	public UISprite imgPlayerIcon;
	/// <summary>玩家头像框</summary>
	public UISprite imgPlayerFrame;
	/// <summary>公用界面中的英雄星级的 所有星星</summary>
	public List<UISprite> pngStartList = new List<UISprite>();
	/// <summary>详细按钮</summary>
	public UIButton btnDetail;
	/// <summary>技能按钮</summary>
	public UIButton btnSkillUp;
	/// <summary>图鉴按钮</summary>
	public UIButton btnAltas;
	//  button
	/// <summary>所有的装备图标的按钮</summary>
	public List<UIButton> btnEquipment = new List<UIButton>();
	/// <summary>装备品阶图标</summary>
	public List<UISprite> pngEquitMenGrade = new List<UISprite>();
	/// <summary>英雄星级Phalanx容器</summary>
	public List<Phalanx> pngEquipStars = new List<Phalanx>();

	/// <summary>可穿戴的文字颜色</summary>
	public Color canEquip = new Color(121f, 255f, 88f, 255f);
	/// <summary>穿戴了装备的文字颜色</summary>
	public Color hasEquip = new Color(255f, 238f, 225f, 255f);


	/// <summary>可进阶的文字颜色</summary>
	public Color canForgin = new Color(121f, 255f, 88f, 255f);
	/// <summary>不可以进阶的文字颜色</summary>
	public Color noEquip = new Color(255f, 238f, 225f, 255f);

	/// <summary>每一层需要移动的时间</summary>
	public float moveTime = 2.5f;
	//   -> data
	/// <summary>显示用的英雄数据</summary>
	private HeroData _heroData;
	/// <summary>升阶时的特效</summary>
	private GameObject _goFx;
	/// <summary>英雄现在的装备强化等级</summary>
	private int _equipEnchantingLevel;

	#region init

	/// <summary>
	/// 是否打开详细信息按钮
	/// </summary>
	private bool _isDetail = true;
	/// <summary>
	/// 是否打开技能提升按钮
	/// </summary>
	private bool _isSkill = true;
	/// <summary>
	/// 是否打开阵型图鉴按钮
	/// </summary>
	private bool _isAltas= true;

	/// <summary>
	/// Clickable hero icon. Its UITexture shows the render texture of _heroWatcher, and clicks on
	/// it play a random hero animation.
	/// </summary>
	public Component goHeroAnimationHeroPos;
	private UITexture _texture;
	private HeroAnimationCamera _heroWatcher;


	public GuildMercenaryInfoPanel()
	{
	}

	protected override void _PreStart()
	{
		isPopup = true;
		hasMask = true;
		isMaskFixed = true;
	}

	protected override void _Init()
	{
		_InitReference();
		_InitListenner();
	}

	/// <summary>
	/// Children are looked up by fixed names and appended in order star1..star5 and equip1..equip6.
	/// Index i in btnEquipment, pngEquitMenGrade and pngEquipStars therefore refers to the same
	/// slot. Calling this a second time would append duplicates to these lists.
	/// </summary>
	private void _InitReference()
	{
		_btnClose = UIUtil.GetChildByName<UIButton>(gameObject,"btnClose");
		Component heroInfoComponent = 
			UIUtil.GetChildByName<Component>(gameObject, "heroInfoItem");

		Component starComponent = UIUtil.GetChildByName<Component>(heroInfoComponent.gameObject, "star");
		
		pngStartList.Add(UIUtil.GetChildByName<UISprite>(starComponent.gameObject, "star1"));
		pngStartList.Add(UIUtil.GetChildByName<UISprite>(starComponent.gameObject, "star2"));
		pngStartList.Add(UIUtil.GetChildByName<UISprite>(starComponent.gameObject, "star3"));
		pngStartList.Add(UIUtil.GetChildByName<UISprite>(starComponent.gameObject, "star4"));
		pngStartList.Add(UIUtil.GetChildByName<UISprite>(starComponent.gameObject, "star5"));
		pngHeroType = UIUtil.GetChildByName<UISprite>(heroInfoComponent.gameObject, "type");
		txtHeroName = UIUtil.GetChildByName<UILabel>(heroInfoComponent.gameObject, "heroName");
		// The name frame is looked up under the name label, not under heroInfoItem.
		heroNameFrame = UIUtil.GetChildByName<UISprite>(txtHeroName.gameObject, "heroNameFrame");
		
		UIButton equip_1 = UIUtil.GetChildByName<UIButton>(heroInfoComponent.gameObject, "equip1");
		btnEquipment.Add(equip_1);
		pngEquitMenGrade.Add(UIUtil.GetChildByName<UISprite>(equip_1.gameObject, "bg"));
		pngEquipStars.Add(UIUtil.GetChildByName<Phalanx>(equip_1.gameObject, "Stars"));
		
		UIButton equip_2 = UIUtil.GetChildByName<UIButton>(heroInfoComponent.gameObject, "equip2");
		btnEquipment.Add(equip_2);
		pngEquitMenGrade.Add(UIUtil.GetChildByName<UISprite>(equip_2.gameObject, "bg"));
		pngEquipStars.Add(UIUtil.GetChildByName<Phalanx>(equip_2.gameObject, "Stars"));
		
		UIButton equip_3 = UIUtil.GetChildByName<UIButton>(heroInfoComponent.gameObject, "equip3");
		btnEquipment.Add(equip_3);
		pngEquitMenGrade.Add(UIUtil.GetChildByName<UISprite>(equip_3.gameObject, "bg"));
		pngEquipStars.Add(UIUtil.GetChildByName<Phalanx>(equip_3.gameObject, "Stars"));
		
		UIButton equip_4 = UIUtil.GetChildByName<UIButton>(heroInfoComponent.gameObject, "equip4");
		btnEquipment.Add(equip_4);
		pngEquitMenGrade.Add(UIUtil.GetChildByName<UISprite>(equip_4.gameObject, "bg"));
		pngEquipStars.Add(UIUtil.GetChildByName<Phalanx>(equip_4.gameObject, "Stars"));
		
		UIButton equip_5 = UIUtil.GetChildByName<UIButton>(heroInfoComponent.gameObject, "equip5");
		btnEquipment.Add(equip_5);
		pngEquitMenGrade.Add(UIUtil.GetChildByName<UISprite>(equip_5.gameObject, "bg"));
		pngEquipStars.Add(UIUtil.GetChildByName<Phalanx>(equip_5.gameObject, "Stars"));
		
		UIButton equip_6 = UIUtil.GetChildByName<UIButton>(heroInfoComponent.gameObject, "equip6");
		btnEquipment.Add(equip_6);
		pngEquitMenGrade.Add(UIUtil.GetChildByName<UISprite>(equip_6.gameObject, "bg"));
		pngEquipStars.Add(UIUtil.GetChildByName<Phalanx>(equip_6.gameObject, "Stars"));

		btnDetail = UIUtil.GetChildByName<UIButton>(heroInfoComponent.gameObject, "btnDetailInfo");
		btnSkillUp = UIUtil.GetChildByName<UIButton>(heroInfoComponent.gameObject, "btnSkillUp");
		btnAltas = UIUtil.GetChildByName<UIButton>(heroInfoComponent.gameObject, "btnAtlas");

		Component descComponent = UIUtil.GetChildByName<Component>(heroInfoComponent.gameObject, "desc");
		txtLevel = UIUtil.GetChildByName<UILabel>(descComponent.gameObject, "txtLevel");
		txtFightPower =UIUtil.GetChildByName<UILabel>(descComponent.gameObject, "txtPower");
		txtExperience =UIUtil.GetChildByName<UILabel>(descComponent.gameObject, "txtExp");

		txtPlayerLevel = UIUtil.GetChildByName<UILabel>(descComponent.gameObject, "txtPlayerLevel", true);
		txtPlayerName = UIUtil.GetChildByName<UILabel>(descComponent.gameObject, "txtPlayerName", true);
		imgPlayerIcon = UIUtil.GetChildByName<UISprite>(descComponent.gameObject, "playerIcon", true);
		imgPlayerFrame = UIUtil.GetChildByName<UISprite>(descComponent.gameObject, "playerFrame", true);


		// The hero icon, its UITexture and the HeroAnimationCamera on its "HeroAnimation" child
		// together form the 3D hero preview used by the update and click handlers.
		goHeroAnimationHeroPos = UIUtil.GetChildByName<Component>(heroInfoComponent.gameObject, "heroIcon");
		_texture = goHeroAnimationHeroPos.GetComponent<UITexture>();
		_heroWatcher = Pool.GetComponent<HeroAnimationCamera>(UIUtil.GetChildByName<Transform>(_texture.gameObject, "HeroAnimation"));
	}

	private void _InitListenner()
	{
		Pool.GetComponent<UIEventListener>(btnDetail).onClick += _OnDetailClick;
		Pool.GetComponent<UIEventListener>(btnSkillUp).onClick += _OnSkillUpClick;
		Pool.GetComponent<UIEventListener>(goHeroAnimationHeroPos).onClick += _OnHeroClick;
		Pool.GetComponent<UIEventListener>(btnAltas).onClick += _OnClickAltas;
		Pool.GetComponent<UIEventListener>(_btnClose).onClick += _OnClickClose;
		// The mask may be absent, so its listener is attached only when it exists; _Dispose checks
		// the same condition.
		if (Mask != null)
		{
			Pool.GetComponent<UIEventListener>(Mask).onClick += _OnClickMask;
		}
	}

	/// <summary>
	/// Runs the atlas toggle as if clicked, which also plays the click sound. With the initial
	/// _isAltas of true, this shows the atlas sub-panel. The flags are not reset on close, so a
	/// reopen can toggle it the other way.
	/// </summary>
	protected override void _Opened()
	{
		_OnClickAltas(btnAltas.gameObject);
	}

	protected override void _Dispose()
	{
		Pool.GetComponent<UIEventListener>(btnDetail).onClick -= _OnDetailClick;
		Pool.GetComponent<UIEventListener>(btnSkillUp).onClick -= _OnSkillUpClick;
		Pool.GetComponent<UIEventListener>(goHeroAnimationHeroPos).onClick -= _OnHeroClick;
		Pool.GetComponent<UIEventListener>(btnAltas).onClick -= _OnClickAltas;
		Pool.GetComponent<UIEventListener>(_btnClose).onClick -= _OnClickClose;

		// Dropping the texture reference follows the listener removal above. The mask listener is
		// removed afterwards, under the same null guard used when it was added.
		_texture = null;

		if (Mask != null)
		{
			Pool.GetComponent<UIEventListener>(Mask).onClick -= _OnClickMask;
		}
	}

	private void _OnClickMask(GameObject go)
	{
		// A mask click takes the same path as the close button.
		_OnClickClose(gameObject);
	}

	#endregion

	#region event update
	/// <summary>
	/// 更新英雄信息
	/// </summary>
	public void UpdateHeroDetailedInfoItem(GuildMercenaryDetailInfoDown mercenaryDetail)
	{
		// Owner fields come straight from the message. The frame sprite is resolved through
		// ItemManager's goods entity for the frame id.
		txtPlayerName.text = mercenaryDetail.playerName;
		imgPlayerIcon.spriteName = mercenaryDetail.playerIcon.ToString();
		txtPlayerLevel.text = mercenaryDetail.playerLevel.ToString();
		imgPlayerFrame.spriteName = ItemManager.instance.GetGoodsEntity(mercenaryDetail.playerFrame).icon;

		// _heroData built here is the object later passed with the sub-panel show notifications,
		// so those toggles should follow this call.
		_heroData = HeroManager.instance.UpdateData(mercenaryDetail.heroInfo);
		_texture.gameObject.SetActive(true);
		// Pointing the UI texture at the hero camera's target texture is what makes the 3D model
		// appear inside the panel.
		_texture.mainTexture = 	_heroWatcher.heroCamera.targetTexture;
		_heroWatcher.CreateAnimationHero(_heroData.tplID);




		// Scans every skin template for one whose hero_id matches the hero's pet_id; the scan does
		// not stop at the first match. A skin is applied only when such a template exists.
		bool hasAnimation = false;
		SkinCommodity[] skinItems = TPLManager.instance.skinTpleItems;
		foreach (SkinCommodity skinItem in skinItems)
		{
			if (skinItem.hero_id == mercenaryDetail.heroInfo.pet_id)
			{
				hasAnimation = true;
			}
		}
		if (hasAnimation)
		{
			// UseSkin 0 falls back to the template id with a "0" appended, e.g. template id 1005
			// gives skin "10050".
			if (_heroData.dynamicData.UseSkin != 0)
				_heroWatcher.SetHeroSkin(_heroData.dynamicData.UseSkin.ToString());
			else
				_heroWatcher.SetHeroSkin(_heroData.tplID + "0");
		}
		// Six slots are filled, matching the six buttons found in _InitReference. Each slot's
		// template comes from its base equipment id at the hero's gradeIndex.
		for(int i=0; i<6; i++)
		{
			EquipTplItem itemtpl = HeroManager.instance.GetEquipTpl(_heroData.equips[i].baseEquipID[_heroData.dynamicData.gradeIndex]);
			
			// icon
			UIUtil.SetButtonSpriteName(btnEquipment[i],itemtpl.icon.ToString());

			// An enabled slot gets a white button and a frame tinted by the item's grade color.
			// Its enchant level is computed from enchant experience and that grade color.
			if(_heroData.equips[i].dynamicData.isEnabled)
			{
				UIUtil.SetButtonColor(btnEquipment[i],Color.white);
				pngEquitMenGrade[i].spriteName = "bk_zhuangbei_01";
				pngEquitMenGrade[i].color = ItemManager.instance.GetGradeColor(itemtpl.gradeColor);

				//enchanting
				_equipEnchantingLevel =  EnchantingManager.instance.GetEnchantingLevel(_heroData.equips[i].dynamicData.enchantExp,itemtpl.gradeColor);
				// Enchant stars show only when the slot has some enchant experience; with 0
				// experience the star row is hidden.
				if (_heroData.equips[i].dynamicData.enchantExp>0)
				{
					pngEquipStars[i].gameObject.SetActive(true);
					pngEquipStars[i].Reset(_equipEnchantingLevel,1,_equipEnchantingLevel);
				}else{
					pngEquipStars[i].gameObject.SetActive(false);
				}
			}
			else
			{
				// A disabled slot hides its stars, uses the grade color for 1 and grays the
				// button.
				pngEquipStars[i].gameObject.SetActive(false);
				pngEquitMenGrade[i].spriteName = "bk_zhuangbei_01";
				pngEquitMenGrade[i].color = ItemManager.instance.GetGradeColor(1);
				UIUtil.SetButtonColor(btnEquipment[i],UIUtil.GrayColor);
			}

			// Every slot button is disabled after styling, so the equipment is shown for viewing
			// only.
			btnEquipment[i].isEnabled = false;


		}//equip set end
		
		for (int i = 0; i< pngStartList.Count;i++)
		{
			// The first star count of sprites are lit and the rest dimmed. For example, star 3
			// lights indices 0 to 2 and dims 3 and 4, and any value of 5 or more lights all five.
			pngStartList[i].spriteName = (i< _heroData.dynamicData.star) ? "pt_xing_1":"pt_xing_2";
		}
		
		switch(_heroData.type)
		{
		case HeroType.Agile:
			pngHeroType.spriteName = "Agility";
			break;
		case HeroType.Intelligence:
			pngHeroType.spriteName = "Intelligence";
			break;
		case HeroType.Strength:
			pngHeroType.spriteName = "Strength";
			break;
		// Other types leave the previous sprite in place.
		default:
			break;
		}

		//每个英雄的名字框架不一样

		txtHeroName.text = _heroData.name;
		// Grades 1 through nameKuangs.Length pick frame grade-1, so grade 3 uses index 2. Grade 0,
		// negative grades or grades beyond the table fall back to index 0.
		heroNameFrame.spriteName = _heroData.dynamicData.grade>0 
			&& _heroData.dynamicData.grade<=ResConfig.nameKuangs.Length 
			? ResConfig.nameKuangs[_heroData.dynamicData.grade-1]
			: ResConfig.nameKuangs[0];
		
		//初始属性
		txtFightPower.text = _heroData.power.ToString();
		txtLevel.text  = _heroData.dynamicData.level.ToString();
		// At level 90 a full-experience notice is shown instead of a ratio.
		if(_heroData.dynamicData.level == 90)
		{
			txtExperience.text = OTManager.Get("Hero_full_exp_notice");
		}
		else
		{
			// Experience needed for the current level is the cumulative table value at this level
			// minus the previous level's value. For example, table values 100 and 250 at level 2
			// give 250-100 = 150. Level 1 subtracts nothing, and level must be at least 1 for the
			// first index to be valid.
			int tt = _heroData.experienceLevel[_heroData.dynamicData.level - 1] - (_heroData.dynamicData.level ==1?0:_heroData.experienceLevel[_heroData.dynamicData.level-2]);
			txtExperience.text = _heroData.experienceForShow+"/"+tt.ToString();
		}

	}

	
	#endregion
	#region event handler
	/// <summary>
	/// 点击英雄播放动画
	/// </summary>
	/// <param name="go"></param>
	private void _OnHeroClick(GameObject go)
	{
		// The collider is disabled so taps are ignored until the animation ends. Invoke re-enables
		// it after the duration, in seconds, returned by PlayRandAnimation.
		goHeroAnimationHeroPos.collider.enabled = false;
		Invoke("_SetAnimationClickEnable", _heroWatcher.PlayRandAnimation());
	}

	private void _SetAnimationClickEnable()
	{
		goHeroAnimationHeroPos.collider.enabled = true;
	}
	/// <summary>
	/// 打开和关闭英雄详细
	/// </summary>
	/// <param name="go"></param>
	private void _OnDetailClick(GameObject go)
	{
		// If detail is closed, this hides the skill and atlas sub-panels and shows detail with
		// _heroData. It marks only detail as open and highlights its button. If detail is open,
		// all three sub-panels are hidden but only detail's own flag and sprite are reset.
		Audio.PlayClickOk();
		if(_isDetail)
		{
			Facade.Instance.SendNotification("HIDE_MERCENARY_SKILL_PANEL");
			Facade.Instance.SendNotification("HIDE_MERCENARY_ALTAS_PANEL");
			Facade.Instance.SendNotification("SHOW_ONE_MERCENARY_DETAIL_PANEL", _heroData);
			
			_isSkill  = true;
			_isDetail = false;
			_isAltas  = true;
			
			UIUtil.SetButtonSpriteName(btnDetail,"an_xuanzhong_1");
			UIUtil.SetButtonSpriteName(btnSkillUp,"an_erji_1");
			UIUtil.SetButtonSpriteName(btnAltas,"an_erji_1");


		}
		else
		{
			Facade.Instance.SendNotification("HIDE_MERCENARY_SKILL_PANEL");
			Facade.Instance.SendNotification("HIDE_ONE_MERCENARY_DETAIL_PANEL");
			Facade.Instance.SendNotification("HIDE_MERCENARY_ALTAS_PANEL");
			_isDetail = true;
			UIUtil.SetButtonSpriteName(btnDetail,"an_erji_1");
		}
	}
	/// <summary>
	/// 打开和关闭 战阵图鉴
	/// </summary>
	/// <param name="go"></param>
	private void _OnClickAltas(GameObject go)
	{
		// Same toggle scheme as the detail button, for the atlas sub-panel. Opening the atlas
		// marks the other two as closed and resets their sprites.
		Audio.PlayClickOk();
		if(_isAltas)
		{
			Facade.Instance.SendNotification("HIDE_MERCENARY_SKILL_PANEL");
			Facade.Instance.SendNotification("HIDE_ONE_MERCENARY_DETAIL_PANEL");
			Facade.Instance.SendNotification("SHOW_MERCENARY_ALTAS_PANEL", _heroData);
			_isAltas = false;
			_isSkill = true;
			_isDetail = true;

			UIUtil.SetButtonSpriteName(btnDetail,"an_erji_1");
			UIUtil.SetButtonSpriteName(btnSkillUp,"an_erji_1");
			UIUtil.SetButtonSpriteName(btnAltas,"an_xuanzhong_1");
		}
		else
		{
			Facade.Instance.SendNotification("HIDE_MERCENARY_SKILL_PANEL");
			Facade.Instance.SendNotification("HIDE_ONE_MERCENARY_DETAIL_PANEL");
			Facade.Instance.SendNotification("HIDE_MERCENARY_ALTAS_PANEL");

			_isAltas = true;
			UIUtil.SetButtonSpriteName(btnAltas,"an_erji_1");

		}
	}
	/// <summary>
	/// 打开和关闭英雄技能提升
	/// </summary>
	/// <param name="go"></param>
	private void _OnSkillUpClick(GameObject go)
	{
		// Same toggle scheme for the skill sub-panel. Closing sends all three hide notifications
		// but resets only the skill flag and sprite.
		Audio.PlayClickOk();
		if(_isSkill)
		{
			Facade.Instance.SendNotification("HIDE_ONE_MERCENARY_DETAIL_PANEL");
			Facade.Instance.SendNotification("HIDE_MERCENARY_ALTAS_PANEL");
			Facade.Instance.SendNotification("SHOW_MERCENARY_SKILL_PANEL", _heroData);

			_isDetail = true;
			_isSkill = false;
			_isAltas = true;
			UIUtil.SetButtonSpriteName(btnDetail,"an_erji_1");
			UIUtil.SetButtonSpriteName(btnSkillUp,"an_xuanzhong_1");
			UIUtil.SetButtonSpriteName(btnAltas,"an_erji_1");
		}
		else
		{
			Facade.Instance.SendNotification("HIDE_MERCENARY_SKILL_PANEL");
			Facade.Instance.SendNotification("HIDE_ONE_MERCENARY_DETAIL_PANEL");
			Facade.Instance.SendNotification("HIDE_MERCENARY_ALTAS_PANEL");

			_isSkill = true;
			UIUtil.SetButtonSpriteName(btnSkillUp,"an_erji_1");

		}
	}



	/// <summary>
	/// 关闭macenaty界面
	/// </summary>
	/// <param name="go">按钮</param>
	private void _OnClickClose(GameObject go)
	{
		// Hides the main mercenary panel and all three sub-panels. The toggle flags and button
		// sprites are left as they are.
		Facade.Instance.SendNotification("HIDE_MERCENARY_DETAIL_PANEL");
		Facade.Instance.SendNotification("HIDE_MERCENARY_SKILL_PANEL");
		Facade.Instance.SendNotification("HIDE_ONE_MERCENARY_DETAIL_PANEL");
		Facade.Instance.SendNotification("HIDE_MERCENARY_ALTAS_PANEL");
	}
	#endregion

}
