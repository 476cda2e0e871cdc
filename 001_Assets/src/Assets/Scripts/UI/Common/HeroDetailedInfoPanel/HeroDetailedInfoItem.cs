/*
 * Drives the hero detail view. UpdateHeroDetailedInfoItem loads one hero's HeroData by template ID
 * and fills the name, type, stars, level, experience, fight power, soul-stone progress and the six
 * equipment slots, while a HeroAnimationCamera renders the hero model into a UITexture. Every
 * widget comes from a Layout_HeroDetailedInfoItem on the same GameObject through pass-through
 * properties. Button clicks either send PureMVC notifications to open other panels, ask HeroProxy
 * for an advance or evolution, or toggle side panels whose open state is kept in four shared
 * flags. Awake must run before any refresh, because it caches the texture and hero camera that the
 * refresh uses.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Basic;
using Basic.Managers;
using Config;
using PureMVC.Patterns;
using UnityEngine;

public class HeroDetailedInfoItem : MonoBehaviour
{
	/// <summary>
	/// Highest hero grade: at grade 12 the advance button is hidden and advancing only shows a
	/// limit hint.
	/// </summary>
	private const int MAX_GRADE = 12;

	/// <summary>
	/// Highest star count: at 5 stars the evolution button is hidden, the soul-stone bar shows full
	/// and evolving only shows a limit hint.
	/// </summary>
	private const int MAX_STAR = 5;

	/// <summary>
	/// Per-star coin step for evolution. The cost is (star + 1) times 100000, so a 2-star hero
	/// needs 300000 coins; _OnEvolutionClick computes the same product.
	/// </summary>
	public const int COSTOFEVOLUTION = 100000;

	private Layout_HeroDetailedInfoItem _mLayout;

	/// <summary>
	/// Looks up the layout component on first use and caches it. Every widget property below reads
	/// through here, so they work even before Awake.
	/// </summary>
	private Layout_HeroDetailedInfoItem _layout
	{
		get
		{
			if (_mLayout == null)
			{
				_mLayout = base.GetComponent<Layout_HeroDetailedInfoItem>();
			}
			return _mLayout;
		}
	}

	public List<UISprite> pngStartList
	{
		get
		{
			return _layout.pngStartList;
		}
	}

	public UISprite pngHeroType
	{
		get
		{
			return _layout.pngHeroType;
		}
	}

	public UILabel txtHeroName
	{
		get
		{
			return _layout.txtHeroName;
		}
	}

	public UISprite nameKuang
	{
		get
		{
			return _layout.nameKuang;
		}
	}

	public List<UIButton> btnEquitMent
	{
		get
		{
			return _layout.btnEquitMent;
		}
	}

	public List<UISprite> pngEquitMenGrade
	{
		get
		{
			return _layout.pngEquitMenGrade;
		}
	}

	public List<UISprite> pngEquitMengState
	{
		get
		{
			return _layout.pngEquitMengState;
		}
	}

	public List<UILabel> EquitTextState
	{
		get
		{
			return _layout.EquitTextState;
		}
	}

	public List<Phalanx> pngEquipStars
	{
		get
		{
			return _layout.pngEquipStars;
		}
	}

	public UILabel txtFightPower
	{
		get
		{
			return _layout.txtFightPower;
		}
	}

	public UILabel txtLevel
	{
		get
		{
			return _layout.txtLevel;
		}
	}

	public UILabel txtExperience
	{
		get
		{
			return _layout.txtExperience;
		}
	}

	public ProgressAnimationPlayer pngEvolutionExperience
	{
		get
		{
			return _layout.pngEvolutionExperience;
		}
	}

	public UILabel txtEvolutionPercent
	{
		get
		{
			return _layout.txtEvolutionPercent;
		}
	}

	public UIButton btnExperienceUp
	{
		get
		{
			return _layout.btnExperienceUp;
		}
	}

	public UIButton btnAdvance
	{
		get
		{
			return _layout.btnAdvance;
		}
	}

	public UIButton btnGetTheSoulTone
	{
		get
		{
			return _layout.btnGetTheSoulTone;
		}
	}

	public UIButton btnEvolution
	{
		get
		{
			return _layout.btnEvolution;
		}
	}

	public UIButton btnDetaild
	{
		get
		{
			return _layout.btnDetaild;
		}
	}

	public UIButton btnSkillUp
	{
		get
		{
			return _layout.btnSkillUp;
		}
	}

	public UIButton btnAltas
	{
		get
		{
			return _layout.btnAltas;
		}
	}

	public UIButton btnClose
	{
		get
		{
			return _layout.btnClose;
		}
	}

	public UISprite spDetaildBg
	{
		get
		{
			return _layout.spDetaildBg;
		}
	}

	public UISprite spSkillUpBg
	{
		get
		{
			return _layout.spSkillUpBg;
		}
	}

	public UISprite imgAltasBg
	{
		get
		{
			return _layout.imgAltasBg;
		}
	}

	public UILabel txtAdvance
	{
		get
		{
			return _layout.txtAdvance;
		}
	}

	public GameObject goAdvanceFX
	{
		get
		{
			return _layout.goAdvanceFX;
		}
	}

	public GameObject goEvolutionFX
	{
		get
		{
			return _layout.goEvolutionFX;
		}
	}

	public GameObject goHeroAnimationHeroPos
	{
		get
		{
			return _layout.goHeroAnimationHeroPos;
		}
	}

	/// <summary>
	/// Panel toggle flags. True means the next click on that button opens its panel, and false
	/// means the panel is open and the next click closes it. Opening any panel resets the other
	/// flags to true, so only one panel is marked open at a time.
	/// </summary>
	private bool _isDetail = true;

	private bool _isSkill = true;

	private bool _isAltas = true;

	/// <summary>
	/// Same toggle rule for the skin change panel. Every other panel's opening resets it to true,
	/// but ResetMark leaves it unchanged.
	/// </summary>
	public bool _isChangeSkin = true;

	/// <summary>
	/// Localised max-star text, loaded in Awake and shown instead of the soul-stone count once the
	/// hero has 5 stars.
	/// </summary>
	private string _txtMax = string.Empty;

	/// <summary>
	/// Temporary copies of the six slot buttons made by Advance. Each entry is nulled once its copy
	/// is scheduled for destruction, and Close destroys any entries that are still set.
	/// </summary>
	private GameObject[] btnEquitMentClone = new GameObject[6];

	/// <summary>
	/// Effect that ShowAdvanceFx takes from the pool and that Show returns to the pool at its end.
	/// </summary>
	private GameObject _goFx;

	private int _equipEnchantingLevel;

	/// <summary>
	/// Recomputed by each refresh. It becomes false as soon as any slot is unequipped, and it gates
	/// the advance effect.
	/// </summary>
	private bool _canAdvance;

	/// <summary>
	/// Single equip flash, created once and then moved under whichever slot was just equipped.
	/// </summary>
	private GameObject _equipFX;

	private HeroData _heroData;

	public HeroData heroData
	{
		get
		{
			return _heroData;
		}
	}

	private UITexture _texture;

	/// <summary>
	/// Power from the previous refresh, compared against the new value to decide whether to
	/// animate.
	/// </summary>
	private int _oldPower;

	private HeroAnimationCamera _heroWatcher;

	/// <summary>
	/// Suppresses the power animation on the first refresh after a hero is loaded.
	/// </summary>
	private bool _isFirstChange = true;

	/// <summary>
	/// Fetched from the PureMVC facade on every access instead of being cached.
	/// </summary>
	public HeroProxy proxy
	{
		get
		{
			return Facade.Instance.RetrieveProxy(HeroProxy.NAME) as HeroProxy;
		}
	}

	/// <summary>
	/// Slot state colours from the layout (canEquip, hasEquip, canForgin, noEquip). Each one is
	/// applied to both the slot's state label and its state sprite.
	/// </summary>
	public Color canEquip
	{
		get
		{
			return _layout.canEquip;
		}
	}

	public Color hasEquip
	{
		get
		{
			return _layout.hasEquip;
		}
	}

	public Color canForgin
	{
		get
		{
			return _layout.canForgin;
		}
	}

	public Color noEquip
	{
		get
		{
			return _layout.noEquip;
		}
	}

	/// <summary>
	/// Seconds each cloned slot button takes to fly into the hero during Advance.
	/// </summary>
	public float moveTime
	{
		get
		{
			return _layout.moveTime;
		}
	}

	public UISprite ChangeSkinBtnSprite
	{
		get
		{
			return _layout.ChangeSkinBtnSprite;
		}
	}

	public UIButton changeSkinBtn
	{
		get
		{
			return _layout.changeSkinBtn;
		}
	}

	/// <summary>
	/// Registers every click handler and the protocol listener. OnDestroy removes the same set, so
	/// the two lists must be kept in step.
	/// </summary>
	private void Awake()
	{
		spDetaildBg.spriteName = "an_erji_1";
		spSkillUpBg.spriteName = "an_erji_1";
		imgAltasBg.spriteName = "an_erji_1";
		_txtMax = OTManager.Get("Hero_max_star");
		btnEquitMent.ForEach(delegate(UIButton item)
		{
			Pool.GetComponent<UIEventListener>(item).onClick += _OnEquitMentClick;
		});
		Pool.GetComponent<UIEventListener>(changeSkinBtn).onClick += _OnClickChangeSkinBtn;
		Pool.GetComponent<UIEventListener>(btnExperienceUp).onClick += _OnExperienceUpClick;
		Pool.GetComponent<UIEventListener>(btnAdvance).onClick += _OnAdvanceClick;
		Pool.GetComponent<UIEventListener>(btnGetTheSoulTone).onClick += _OnGetTheSoulTonesClick;
		Pool.GetComponent<UIEventListener>(btnEvolution).onClick += _OnEvolutionClick;
		Pool.GetComponent<UIEventListener>(btnDetaild).onClick += _OnDetailClick;
		Pool.GetComponent<UIEventListener>(btnSkillUp).onClick += _OnSkillUpClick;
		Pool.GetComponent<UIEventListener>(goHeroAnimationHeroPos).onClick += _OnHeroClick;
		Pool.GetComponent<UIEventListener>(btnAltas).onClick += _OnClickAltas;
		// Replies on protocol 15536 go to _OnEquipComplete, which treats args[0] == 0 as success.
		ProtocolManager.AddListener(15536, _OnEquipComplete);
		_canAdvance = true;
		_texture = goHeroAnimationHeroPos.GetComponent<UITexture>();
		// The hero camera sits on the child named HeroAnimation under the texture object; renaming
		// that child breaks this lookup.
		_heroWatcher = Pool.GetComponent<HeroAnimationCamera>(UIUtil.GetChildByName<Transform>(_texture.gameObject, "HeroAnimation"));
	}

	private void OnDestroy()
	{
		ProtocolManager.RemoveListener(15536, _OnEquipComplete);
		btnEquitMent.ForEach(delegate(UIButton item)
		{
			Pool.GetComponent<UIEventListener>(item).onClick -= _OnEquitMentClick;
		});
		Pool.GetComponent<UIEventListener>(changeSkinBtn).onClick -= _OnClickChangeSkinBtn;
		Pool.GetComponent<UIEventListener>(btnExperienceUp).onClick -= _OnExperienceUpClick;
		Pool.GetComponent<UIEventListener>(btnAdvance).onClick -= _OnAdvanceClick;
		Pool.GetComponent<UIEventListener>(btnGetTheSoulTone).onClick -= _OnGetTheSoulTonesClick;
		Pool.GetComponent<UIEventListener>(btnEvolution).onClick -= _OnEvolutionClick;
		Pool.GetComponent<UIEventListener>(btnDetaild).onClick -= _OnDetailClick;
		Pool.GetComponent<UIEventListener>(btnSkillUp).onClick -= _OnSkillUpClick;
		Pool.GetComponent<UIEventListener>(goHeroAnimationHeroPos).onClick -= _OnHeroClick;
		Pool.GetComponent<UIEventListener>(btnAltas).onClick -= _OnClickAltas;
		_texture = null;
	}

	/// <summary>
	/// Toggles the skin change panel. Opening it hides the skill, detail and atlas panels and
	/// resets their flags and background sprites; closing it hides all four panels.
	/// </summary>
	private void _OnClickChangeSkinBtn(GameObject go)
	{
		Audio.PlayClickOk();
		if (_isChangeSkin)
		{
			Facade.Instance.SendNotification("HIDE_HERO_SKILL_PANEL");
			Facade.Instance.SendNotification("HIDE_ONE_HERO_DETAIL_PANEL");
			Facade.Instance.SendNotification("HIDE_HERO_ALTAS_PANEL");
			Facade.Instance.SendNotification("SHOW_SKIN_CHANGE_PANEL");
			ChangeSkinBtnSprite.spriteName = "an_pifu_2";
			_isChangeSkin = false;
			_isAltas = true;
			_isSkill = true;
			_isDetail = true;
			spDetaildBg.spriteName = "an_erji_1";
			spSkillUpBg.spriteName = "an_erji_1";
			imgAltasBg.spriteName = "an_erji_1";
		}
		else
		{
			Facade.Instance.SendNotification("HIDE_HERO_SKILL_PANEL");
			Facade.Instance.SendNotification("HIDE_ONE_HERO_DETAIL_PANEL");
			Facade.Instance.SendNotification("HIDE_HERO_ALTAS_PANEL");
			Facade.Instance.SendNotification("HIDE_SKIN_CHANGE_PANEL");
			_isChangeSkin = true;
			ChangeSkinBtnSprite.spriteName = "an_pifu_1";
		}
	}

	/// <summary>
	/// Whenever the view is shown, a leftover equip flash is hidden and all panel toggles return to
	/// the closed state.
	/// </summary>
	private void OnEnable()
	{
		_StopFx();
		_isDetail = true;
		_isSkill = true;
		_isAltas = true;
		_isChangeSkin = true;
		ChangeSkinBtnSprite.spriteName = "an_pifu_1";
	}

	/// <summary>
	/// Clears the flags and stops the flash; OnEnable sets the flags back to true before the next
	/// use.
	/// </summary>
	private void OnDisable()
	{
		_isDetail = false;
		_isSkill = false;
		_isAltas = false;
		_isChangeSkin = false;
		ChangeSkinBtnSprite.spriteName = "an_pifu_1";
		_StopFx();
	}

	/// <summary>
	/// Waits about 2 seconds' worth of frames for the equipped slot to report isEnabled, then
	/// collects that slot's stat bonuses and plays them as labels. After the timeout it carries on
	/// even if the flag never turned on, using whatever values the slot holds.
	/// </summary>
	private IEnumerator _SingleEquipProperty(int equipId)
	{
		Dictionary<int, SingleProperty> singleEquipDictionary = new Dictionary<int, SingleProperty>();
		float waitTime = 2f;
		while (!_heroData.equips[equipId].dynamicData.isEnabled)
		{
			waitTime -= Time.deltaTime;
			if (waitTime < 0f)
			{
				break;
			}
			yield return null;
		}
		EquipData _equipData = _heroData.equips[equipId];
		// Keys 3 to 20 must stay distinct, because Dictionary.Add throws on a duplicate index.
		_CreateSingleEquipProperty(3, HeroManager.OtherAddProperty.strength.ToString(), _equipData.strength, ref singleEquipDictionary);
		_CreateSingleEquipProperty(4, HeroManager.OtherAddProperty.intelligence.ToString(), _equipData.intelligence, ref singleEquipDictionary);
		_CreateSingleEquipProperty(5, HeroManager.OtherAddProperty.agility.ToString(), _equipData.agility, ref singleEquipDictionary);
		_CreateSingleEquipProperty(6, HeroManager.OtherAddProperty.maxhealth.ToString(), _equipData.maxHealth, ref singleEquipDictionary);
		_CreateSingleEquipProperty(7, HeroManager.OtherAddProperty.attack.ToString(), _equipData.attack, ref singleEquipDictionary);
		_CreateSingleEquipProperty(8, HeroManager.OtherAddProperty.magic.ToString(), _equipData.magic, ref singleEquipDictionary);
		_CreateSingleEquipProperty(9, HeroManager.OtherAddProperty.defense.ToString(), _equipData.defense, ref singleEquipDictionary);
		_CreateSingleEquipProperty(10, HeroManager.OtherAddProperty.anti_magic.ToString(), _equipData.antiMagic, ref singleEquipDictionary);
		_CreateSingleEquipProperty(11, HeroManager.OtherAddProperty.phy_crit.ToString(), _equipData.phyCrit, ref singleEquipDictionary);
		_CreateSingleEquipProperty(12, HeroManager.OtherAddProperty.magic_crit.ToString(), _equipData.magicCrit, ref singleEquipDictionary);
		_CreateSingleEquipProperty(13, HeroManager.OtherAddProperty.hpspeed.ToString(), _equipData.hpSpeed, ref singleEquipDictionary);
		_CreateSingleEquipProperty(14, HeroManager.OtherAddProperty.mpspeed.ToString(), _equipData.mpSpeed, ref singleEquipDictionary);
		_CreateSingleEquipProperty(15, HeroManager.OtherAddProperty.phy_pen.ToString(), _equipData.phyPen, ref singleEquipDictionary);
		_CreateSingleEquipProperty(16, HeroManager.OtherAddProperty.magic_pen.ToString(), _equipData.magicPen, ref singleEquipDictionary);
		_CreateSingleEquipProperty(17, HeroManager.OtherAddProperty.vampire.ToString(), _equipData.vampire, ref singleEquipDictionary);
		_CreateSingleEquipProperty(18, HeroManager.OtherAddProperty.cure.ToString(), _equipData.cure, ref singleEquipDictionary);
		_CreateSingleEquipProperty(19, HeroManager.OtherAddProperty.dodge.ToString(), _equipData.dodge, ref singleEquipDictionary);
		_CreateSingleEquipProperty(20, HeroManager.OtherAddProperty.energy_cost_dec.ToString(), _equipData.energyCostDec, ref singleEquipDictionary);
		StartCoroutine(_SingleEquipLabelShow(singleEquipDictionary));
	}

	/// <summary>
	/// Stores the stat value together with the localised text found under "Hero_" plus the stat
	/// name.
	/// </summary>
	private void _CreateSingleEquipProperty(int index, string name, int property, ref Dictionary<int, SingleProperty> addSingleEquipProperty)
	{
		SingleProperty singleEquipProperty = new SingleProperty();
		singleEquipProperty.singlePropertyName = OTManager.Get("Hero_" + name);
		singleEquipProperty.singleEquipProperty = property;
		addSingleEquipProperty.Add(index, singleEquipProperty);
	}

	/// <summary>
	/// Shows one floating label per nonzero stat, 0.4 seconds apart. For example, strength 10,
	/// attack 0 and defense 5 give two labels: the strength name with +10, then the defense name
	/// with +5.
	/// </summary>
	private IEnumerator _SingleEquipLabelShow(Dictionary<int, SingleProperty> singleDictionary)
	{
		foreach (int key in singleDictionary.Keys)
		{
			if (singleDictionary[key].singleEquipProperty != 0)
			{
				_PropertyLabelShow(singleDictionary[key].singlePropertyName, singleDictionary[key].singleEquipProperty);
				yield return new WaitForSeconds(0.4f);
			}
		}
		yield return new WaitForSeconds(0.15f);
	}

	/// <summary>
	/// Clones txtAdvance under the same parent and scale, sets text such as name+15, and starts a
	/// 4-second move 0.2 world units upward. The clone is destroyed after 1 second, so only the
	/// first quarter of that move is seen.
	/// </summary>
	private void _PropertyLabelShow(string name, int property)
	{
		UILabel label = UnityEngine.Object.Instantiate(txtAdvance, txtAdvance.transform.position, txtAdvance.transform.rotation) as UILabel;
		label.transform.parent = txtAdvance.transform.parent;
		label.transform.localScale = txtAdvance.transform.localScale;
		label.alpha = 1f;
		label.text = name + "+" + property;
		iTween.MoveTo(label.gameObject, new Vector3(txtAdvance.transform.position.x, txtAdvance.transform.position.y + 0.2f, txtAdvance.transform.position.z), 4f);
		UnityEngine.Object.Destroy(label.gameObject, 1f);
	}

	/// <summary>
	/// Equip reply handler. On result 0 it plays the stat labels and flash for the slot stored in
	/// ItemManager.curEquipPos; any other result does nothing here.
	/// </summary>
	private void _OnEquipComplete(params object[] args)
	{
		int result = (int)args[0];
		if (result == 0)
		{
			StartCoroutine(_SingleEquipProperty(ItemManager.instance.curEquipPos));
			StartCoroutine(_SingleEquipFlash(ItemManager.instance.curEquipPos));
		}
	}

	/// <summary>
	/// Shows the flash on the given slot for 1 second. Subscribing to ForgingPanelReal.StopFxEvent
	/// lets the forging panel hide it early, and _StopFx unsubscribes again.
	/// </summary>
	private IEnumerator _SingleEquipFlash(int index)
	{
		if (_equipFX == null)
		{
			_equipFX = Pool.Get("EquipFX", btnEquitMent[index].transform, null);
		}
		else
		{
			_equipFX.transform.parent = btnEquitMent[index].transform;
			_equipFX.transform.localPosition = Vector3.zero;
			_equipFX.gameObject.SetActive(value: true);
		}
		ForgingPanelReal.StopFxEvent += _StopFx;
		yield return new WaitForSeconds(1f);
		_StopFx();
	}

	/// <summary>
	/// Unsubscribes before hiding, so it can be called from the event, the timer, OnEnable or
	/// OnDisable. Removing a C# event handler that is not subscribed has no effect.
	/// </summary>
	private void _StopFx()
	{
		ForgingPanelReal.StopFxEvent -= _StopFx;
		if (_equipFX != null)
		{
			_equipFX.gameObject.SetActive(value: false);
		}
	}

	/// <summary>
	/// Passes a skin name straight to the hero camera; UpdateHeroDetailedInfoItem makes the same
	/// call for the initial skin.
	/// </summary>
	public void ChangeHeroSkin(string skinName)
	{
		_heroWatcher.SetHeroSkin(skinName);
	}

	/// <summary>
	/// Loads the hero for this template ID and redraws the whole view. Call it again after
	/// equipment, level, star or item changes to refresh the view.
	/// </summary>
	public void UpdateHeroDetailedInfoItem(int heroTplID)
	{
		_heroData = HeroManager.instance.GetHeroByPetid(heroTplID);
		// The advance button is hidden at grade 12, and the evolution button at 5 stars.
		btnAdvance.gameObject.SetActive(_heroData.dynamicData.grade != 12);
		btnEvolution.gameObject.SetActive(_heroData.dynamicData.star != 5);
		_texture.gameObject.SetActive(value: true);
		// The watcher camera renders the hero model into its target texture, and this UITexture
		// displays that texture.
		_texture.mainTexture = _heroWatcher.heroCamera.targetTexture;
		_heroWatcher.CreateAnimationHero(heroTplID);
		_isFirstChange = true;
		// A skin is applied only when at least one skin template lists this hero. If UseSkin is 0,
		// the skin name is the template ID with "0" appended, so hero 101 gets skin "1010".
		bool hasSkin = false;
		SkinCommodity[] skinTpleItems = TPLManager.instance.skinTpleItems;
		foreach (SkinCommodity skinCommodity in skinTpleItems)
		{
			if (skinCommodity.hero_id == heroTplID)
			{
				hasSkin = true;
			}
		}
		if (hasSkin)
		{
			if (_heroData.dynamicData.UseSkin != 0)
			{
				_heroWatcher.SetHeroSkin(_heroData.dynamicData.UseSkin.ToString());
			}
			else
			{
				_heroWatcher.SetHeroSkin(_heroData.tplID + "0");
			}
		}
		_canAdvance = true;
		bool hasUnequippableEquip = false;
		// Each of the six slots takes its template from the hero's current gradeIndex. An equipped
		// slot is drawn white with its grade colour and enchant stars. An empty slot is greyed out
		// and labelled by the first case that matches: owned with forging level and grade both met
		// (can equip); owned but not met (cannot equip, which also arms the equip tutorial);
		// enough materials (can forge); otherwise no equipment.
		for (int j = 0; j < 6; j++)
		{
			EquipTplItem equipTpl = HeroManager.instance.GetEquipTpl(_heroData.equips[j].baseEquipID[_heroData.dynamicData.gradeIndex]);
			UIUtil.SetButtonSpriteName(btnEquitMent[j], equipTpl.icon.ToString());
			if (_heroData.equips[j].dynamicData.isEnabled)
			{
				pngEquitMengState[j].gameObject.SetActive(value: false);
				EquitTextState[j].gameObject.SetActive(value: false);
				UIUtil.SetButtonColor(btnEquitMent[j], Color.white);
				pngEquitMenGrade[j].color = ItemManager.instance.GetGradeColor(equipTpl.gradeColor);
				// The enchant level comes from the slot's enchant experience and grade colour;
				// stars are shown only when that experience is above 0.
				_equipEnchantingLevel = EnchantingManager.instance.GetEnchantingLevel(_heroData.equips[j].dynamicData.enchantExp, equipTpl.gradeColor);
				if (_heroData.equips[j].dynamicData.enchantExp > 0)
				{
					pngEquipStars[j].gameObject.SetActive(value: true);
					pngEquipStars[j].Reset(_equipEnchantingLevel, 1, _equipEnchantingLevel);
				}
				else
				{
					pngEquipStars[j].gameObject.SetActive(value: false);
				}
			}
			else
			{
				pngEquipStars[j].gameObject.SetActive(value: false);
				EquitTextState[j].gameObject.SetActive(value: true);
				pngEquitMenGrade[j].color = Color.gray;
				UIUtil.SetButtonColor(btnEquitMent[j], UIUtil.GrayColor);
				if (ItemManager.instance.IfHasEquipment(_heroData.tplID, j))
				{
					if (ItemManager.instance.IsForgingLevelEnough(_heroData.tplID, j) && ItemManager.instance.IsForgingGradeEnough(heroTplID, j))
					{
						EquitTextState[j].text = OTManager.Get("Hero_can_equip");
						EquitTextState[j].color = canEquip;
						pngEquitMengState[j].gameObject.SetActive(value: true);
						pngEquitMengState[j].color = canEquip;
					}
					else
					{
						EquitTextState[j].text = OTManager.Get("Hero_can_not_equip");
						EquitTextState[j].color = hasEquip;
						pngEquitMengState[j].gameObject.SetActive(value: true);
						pngEquitMengState[j].color = hasEquip;
						hasUnequippableEquip = true;
					}
				}
				else if (ItemManager.instance.IsForgingMaterialsEnough(_heroData.tplID, j))
				{
					EquitTextState[j].text = OTManager.Get("Hero_can_forgin");
					EquitTextState[j].color = canForgin;
					pngEquitMengState[j].color = canForgin;
				}
				else
				{
					EquitTextState[j].text = OTManager.Get("Hero_no_equip");
					EquitTextState[j].color = noEquip;
					pngEquitMengState[j].gameObject.SetActive(value: false);
					pngEquitMengState[j].color = noEquip;
				}
				// A template whose icon is 999 hides the state text and sprite, whichever case
				// matched above.
				if (equipTpl.icon == 999)
				{
					EquitTextState[j].text = string.Empty;
					pngEquitMengState[j].gameObject.SetActive(value: false);
					EquitTextState[j].gameObject.SetActive(value: false);
				}
				// Any unequipped slot rules out advancing for this refresh.
				_canAdvance = false;
			}
		}
		// The advance effect shows only when all six slots are equipped and the grade is below 12.
		// In that case it also requests step 1 of the SHuman tutorial while that tutorial is not
		// yet passed.
		if (_canAdvance && _heroData.dynamicData.grade < 12)
		{
			goAdvanceFX.GetComponent<UITexture>().enabled = true;
			if (!GuideModule.IsToturialPassed(ToturialType.SHuman))
			{
				Facade.Instance.SendNotification("SHOW_TOTURIAL", new object[2]
				{
					ToturialType.SHuman,
					1
				});
			}
		}
		else
		{
			goAdvanceFX.GetComponent<UITexture>().enabled = false;
		}
		// Star sprite l is filled when l is below the star count. For example, 3 stars over 5
		// sprites fill indexes 0 to 2 and leave 3 and 4 empty.
		for (int l = 0; l < pngStartList.Count; l++)
		{
			pngStartList[l].spriteName = ((l < _heroData.dynamicData.star) ? "pt_xing_1" : "pt_xing_2");
		}
		switch (_heroData.type)
		{
		case HeroType.Agility:
			pngHeroType.spriteName = "Agility";
			break;
		case HeroType.Intelligence:
			pngHeroType.spriteName = "Intelligence";
			break;
		case HeroType.Strength:
			pngHeroType.spriteName = "Strength";
			break;
		}
		int grade = _heroData.dynamicData.grade;
		string gradeText = HeroManager.instance.ShowGradeTxtByLevel(grade);
		txtHeroName.text = _heroData.name;
		// A grade g from 1 to nameKuangs.Length picks frame g - 1, so grade 3 uses index 2. Grade
		// 0, or a grade past the end of the array, falls back to index 0.
		nameKuang.spriteName = ((_heroData.dynamicData.grade > 0 && _heroData.dynamicData.grade <= ResConfig.nameKuangs.Length) ? ResConfig.nameKuangs[_heroData.dynamicData.grade - 1] : ResConfig.nameKuangs[0]);
		txtFightPower.text = _heroData.power.ToString();
		// There is no animation on the first refresh after loading a hero. Later refreshes animate
		// only when the power differs from the previous refresh.
		if (!_isFirstChange && _oldPower != _heroData.power)
		{
			_PlayFightPowerAnimation();
		}
		_isFirstChange = false;
		_oldPower = _heroData.power;
		txtLevel.text = _heroData.dynamicData.level.ToString();
		// At level 90 the full-experience notice replaces the count.
		if (_heroData.dynamicData.level == 90)
		{
			txtExperience.text = OTManager.Get("Hero_full_exp_notice");
		}
		else
		{
			// experienceLevel is read as cumulative totals. The span for level n is entry n-1
			// minus entry n-2, and level 1 uses entry 0 alone; with entries 100 and 250, level 2
			// spans 150. Level must be at least 1.
			int levelExperience = _heroData.experienceLevel[_heroData.dynamicData.level - 1] - ((_heroData.dynamicData.level == 1) ? 0 : _heroData.experienceLevel[_heroData.dynamicData.level - 2]);
			txtExperience.text = _heroData.experienceForShow + "/" + levelExperience;
		}
		if (_heroData.dynamicData.star == 5)
		{
			pngEvolutionExperience.SetValue(1f, 0f);
			txtEvolutionPercent.text = _txtMax;
		}
		else
		{
			int allPowerfulSoulStoneNum = ItemManager.instance.GetAllPowerfulSoulStoneNum();
			// Progress counts the hero's own soul stones plus all powerful soul stones against the
			// need for the current star. For example, 30 own, 10 powerful and a need of 50 give
			// 0.8 and the text 30(+10)/50. The fraction is not clamped here, so a surplus gives a
			// value above 1.
			pngEvolutionExperience.SetValue((float)(ItemManager.instance.GetGoodsNum(_heroData.soulStoneTplID) + allPowerfulSoulStoneNum) / (float)_heroData.needSoulStone[_heroData.dynamicData.star], 0f);
			if (allPowerfulSoulStoneNum > 0)
			{
				txtEvolutionPercent.text = ItemManager.instance.GetGoodsNum(_heroData.soulStoneTplID) + "(+" + allPowerfulSoulStoneNum + ")/" + _heroData.needSoulStone[_heroData.dynamicData.star];
			}
			else
			{
				txtEvolutionPercent.text = ItemManager.instance.GetGoodsNum(_heroData.soulStoneTplID) + "/" + _heroData.needSoulStone[_heroData.dynamicData.star];
			}
		}
		// The evolution effect uses the same sum and need as the bar, and applies only below 5
		// stars.
		if (_heroData.dynamicData.star < 5 && ItemManager.instance.GetGoodsNum(_heroData.soulStoneTplID) + ItemManager.instance.GetAllPowerfulSoulStoneNum() >= _heroData.needSoulStone[_heroData.dynamicData.star])
		{
			goEvolutionFX.gameObject.GetComponent<UITexture>().enabled = true;
		}
		else
		{
			goEvolutionFX.gameObject.GetComponent<UITexture>().enabled = false;
		}
		// The equip tutorial is requested when some owned equipment cannot be equipped yet, the
		// tutorial is not passed and book turn index 1 is passed.
		if (hasUnequippableEquip && !GuideModule.IsToturialPassed(ToturialType.SKillEquip) && BookManager.instance.IsTurnPassed(BookManager.instance.turns[1]))
		{
			Facade.Instance.SendNotification("SHOW_TOTURIAL", ToturialType.SKillEquip);
		}
	}

	/// <summary>
	/// Picks the slot button for the equip tutorial, scanning slots 0 to 5 in order. A slot that is
	/// unequipped, with no equipment owned and not enough forging materials, qualifies if any
	/// dungeon listed for its equipment is open. Open means the previous chapter and turn are
	/// passed and the player's level is at least the chapter limit; elite turns also need the
	/// related normal chapter passed. Other slots qualify when _GetCanEquip holds. Returns null if
	/// no slot qualifies, and needs an earlier refresh to have set _heroData.
	/// </summary>
	public GameObject GetTotuiralEquip()
	{
		for (int i = 0; i < 6; i++)
		{
			if (!_heroData.equips[i].dynamicData.isEnabled && !ItemManager.instance.IfHasEquipment(_heroData.tplID, i) && !ItemManager.instance.IsForgingMaterialsEnough(_heroData.tplID, i))
			{
				List<int> dungeons = new List<int>(ItemManager.instance.GetGoodsEntity(ItemManager.instance.GetEquipmentGoodsId(_heroData.tplID, i)).dungeon);
				foreach (int dungeonId in dungeons)
				{
					BookTurn bookTurn = BookManager.instance.GetBookTurn(dungeonId);
					if (bookTurn.type == DotaType.Elite)
					{
						if (BookManager.instance.IsPreChapterPassed(bookTurn.chapter) && BookManager.instance.IsPreTurnPassed(bookTurn) && BookManager.instance.IsRelatedNormalChapterPassed(bookTurn.chapter) && PlayerManager.me.playerLevel >= bookTurn.chapter.chapter.levelLimit)
						{
							return btnEquitMent[i].gameObject;
						}
					}
					else if (BookManager.instance.IsPreChapterPassed(bookTurn.chapter) && BookManager.instance.IsPreTurnPassed(bookTurn) && PlayerManager.me.playerLevel >= bookTurn.chapter.chapter.levelLimit)
					{
						return btnEquitMent[i].gameObject;
					}
				}
			}
			else if (_GetCanEquip(_heroData, i))
			{
				return btnEquitMent[i].gameObject;
			}
		}
		return null;
	}

	/// <summary>
	/// True only for an unequipped slot whose equipment is owned and whose forging level and grade
	/// requirements are both met, matching the refresh's can-equip case.
	/// </summary>
	private bool _GetCanEquip(HeroData data, int i)
	{
		if (!data.equips[i].dynamicData.isEnabled && ItemManager.instance.IfHasEquipment(data.tplID, i) && ItemManager.instance.IsForgingLevelEnough(data.tplID, i) && ItemManager.instance.IsForgingGradeEnough(data.tplID, i))
		{
			return true;
		}
		return false;
	}

	/// <summary>
	/// Turns off the hero's collider while a random animation plays and turns it back on after the
	/// returned duration. Invoke finds _SetAnimationClickEnable by name, so renaming that method
	/// silently stops the re-enable.
	/// </summary>
	private void _OnHeroClick(GameObject go)
	{
		goHeroAnimationHeroPos.collider.enabled = false;
		base.Invoke("_SetAnimationClickEnable", _heroWatcher.PlayRandAnimation());
	}

	private void _SetAnimationClickEnable()
	{
		goHeroAnimationHeroPos.collider.enabled = true;
	}

	/// <summary>
	/// Public entry points that run the same handler as a click on the slot button.
	/// </summary>
	public void OnEquipMentClick(int index)
	{
		_OnEquitMentClick(btnEquitMent[index].gameObject);
	}

	public void OnEquipMentClick(GameObject go)
	{
		_OnEquitMentClick(go);
	}

	/// <summary>
	/// The slot index is the clicked button's position in btnEquitMent, or -1 if the button is not
	/// in the list. The template checked is always slot 0's. Slot 0 with an icon of 999 only shows
	/// a hint; every other click opens the forging panel with the hero ID, the slot index and two
	/// false flags.
	/// </summary>
	private void _OnEquitMentClick(GameObject go)
	{
		EquipTplItem equipTpl = HeroManager.instance.GetEquipTpl(_heroData.equips[0].baseEquipID[_heroData.dynamicData.gradeIndex]);
		Audio.PlayClip("EquipItem");
		object[] args = new object[4]
		{
			_heroData.tplID,
			btnEquitMent.IndexOf(go.GetComponent<UIButton>()),
			false,
			false
		};
		if (btnEquitMent.IndexOf(go.GetComponent<UIButton>()) == 0 && equipTpl.icon == 999)
		{
			Hint.Show(OTManager.Get("Hero_Super_Equip_Tips"));
		}
		else
		{
			Facade.Instance.SendNotification("STRENGTHEN_SHOW_FORGING_PANEL", args);
		}
	}

	private void _OnExperienceUpClick(GameObject go)
	{
		Audio.PlayClickOk();
		Facade.Instance.SendNotification("SHOW_HERO_UPEXPERIENCE_PANEL", _heroData.tplID);
	}

	public void OnAdvanceClick()
	{
		_OnAdvanceClick(btnAdvance.gameObject);
	}

	/// <summary>
	/// Refuses at grade 12. Otherwise every one of the six equips needs a grade at least equal to
	/// the hero's; for example, hero grade 4 with one equip at grade 3 shows the limit hint.
	/// </summary>
	private void _OnAdvanceClick(GameObject go)
	{
		if (_heroData.dynamicData.grade == 12)
		{
			Hint.Show(OTManager.Get("Hero_max_advance_limit"));
			return;
		}
		bool allEquipsReady = true;
		for (int i = 0; i < 6; i++)
		{
			if (_heroData.equips[i].dynamicData.grade < _heroData.dynamicData.grade)
			{
				allEquipsReady = false;
				break;
			}
		}
		if (allEquipsReady)
		{
			Audio.PlayClickOk();
			StartCoroutine(Advance());
		}
		else
		{
			Hint.Show(OTManager.Get("Hero_advance_limit"));
		}
	}

	private void _OnGetTheSoulTonesClick(GameObject go)
	{
		Audio.PlayClickOk();
		Facade.Instance.SendNotification("SHOW_HERO_SOULSTONE_SOURCE", new object[2]
		{
			_heroData.tplID,
			true
		});
	}

	/// <summary>
	/// Refuses at 5 stars, or when own plus powerful soul stones fall short of the need. Otherwise
	/// it asks for confirmation through an alert showing the cost (star + 1) * 100000. Coins are
	/// checked only inside the confirm callback, so the balance at confirm time decides between
	/// sending the evolution request and showing the not-enough-money alert.
	/// </summary>
	private void _OnEvolutionClick(GameObject go)
	{
		if (_heroData.dynamicData.star == 5)
		{
			Hint.Show(OTManager.Get("Hero_max_star"));
			return;
		}
		if (ItemManager.instance.GetGoodsNum(_heroData.soulStoneTplID) + ItemManager.instance.GetAllPowerfulSoulStoneNum() >= _heroData.needSoulStone[_heroData.dynamicData.star])
		{
			Audio.PlayClickOk();
			Pool.GetUI<Alert>("GUI_Alert").SetAlertInfo(OTManager.Get("Hero_evolution_limit", ((_heroData.dynamicData.star + 1) * 100000).ToString()), delegate
			{
				if (PlayerManager.me.playerCoin >= (_heroData.dynamicData.star + 1) * 100000)
				{
					proxy.ApplyEvolution(_heroData.tplID);
				}
				else
				{
					Pool.GetUI<Alert>("GUI_Alert").ShowMoneyNotEnough(string.Empty);
				}
			});
		}
		else
		{
			Hint.Show(OTManager.Get("Hero_soulstone_limit"));
		}
	}

	/// <summary>
	/// Toggles the detail panel with the same pattern as the skill and atlas buttons. Opening it
	/// hides the others and marks only this one open; closing it hides all four panels. The skin
	/// button sprite is reset in both cases.
	/// </summary>
	private void _OnDetailClick(GameObject go)
	{
		Audio.PlayClickOk();
		if (_isDetail)
		{
			Facade.Instance.SendNotification("HIDE_SKIN_CHANGE_PANEL");
			Facade.Instance.SendNotification("HIDE_HERO_SKILL_PANEL");
			Facade.Instance.SendNotification("HIDE_HERO_ALTAS_PANEL");
			Facade.Instance.SendNotification("SHOW_ONE_HERO_DETAIL_PANEL", _heroData.tplID);
			_isSkill = true;
			_isDetail = false;
			_isAltas = true;
			_isChangeSkin = true;
			spDetaildBg.spriteName = "an_xuanzhong_1";
			spSkillUpBg.spriteName = "an_erji_1";
			imgAltasBg.spriteName = "an_erji_1";
		}
		else
		{
			Facade.Instance.SendNotification("HIDE_HERO_SKILL_PANEL");
			Facade.Instance.SendNotification("HIDE_ONE_HERO_DETAIL_PANEL");
			Facade.Instance.SendNotification("HIDE_HERO_ALTAS_PANEL");
			Facade.Instance.SendNotification("HIDE_SKIN_CHANGE_PANEL");
			_isDetail = true;
			spDetaildBg.spriteName = "an_erji_1";
		}
		ChangeSkinBtnSprite.spriteName = "an_pifu_1";
	}

	private void _OnShowHeroAltasClick(GameObject go)
	{
		Facade.Instance.SendNotification("SHOW_HERO_ALTAS_PANEL");
	}

	public void OnClickAltas()
	{
		_OnClickAltas(btnAltas.gameObject);
	}

	/// <summary>
	/// Same toggle pattern, for the atlas panel.
	/// </summary>
	private void _OnClickAltas(GameObject go)
	{
		Audio.PlayClickOk();
		if (_isAltas)
		{
			Facade.Instance.SendNotification("HIDE_SKIN_CHANGE_PANEL");
			Facade.Instance.SendNotification("HIDE_HERO_SKILL_PANEL");
			Facade.Instance.SendNotification("HIDE_ONE_HERO_DETAIL_PANEL");
			Facade.Instance.SendNotification("SHOW_HERO_ALTAS_PANEL");
			_isAltas = false;
			_isSkill = true;
			_isDetail = true;
			_isChangeSkin = true;
			spDetaildBg.spriteName = "an_erji_1";
			spSkillUpBg.spriteName = "an_erji_1";
			imgAltasBg.spriteName = "an_xuanzhong_1";
		}
		else
		{
			Facade.Instance.SendNotification("HIDE_SKIN_CHANGE_PANEL");
			Facade.Instance.SendNotification("HIDE_HERO_SKILL_PANEL");
			Facade.Instance.SendNotification("HIDE_ONE_HERO_DETAIL_PANEL");
			Facade.Instance.SendNotification("HIDE_HERO_ALTAS_PANEL");
			_isAltas = true;
			imgAltasBg.spriteName = "an_erji_1";
		}
		ChangeSkinBtnSprite.spriteName = "an_pifu_1";
	}

	public void OnSkillUpClick()
	{
		_OnSkillUpClick(btnSkillUp.gameObject);
	}

	/// <summary>
	/// Same toggle pattern, for the skill panel, which receives the hero ID.
	/// </summary>
	private void _OnSkillUpClick(GameObject go)
	{
		Audio.PlayClickOk();
		if (_isSkill)
		{
			Facade.Instance.SendNotification("HIDE_SKIN_CHANGE_PANEL");
			Facade.Instance.SendNotification("HIDE_ONE_HERO_DETAIL_PANEL");
			Facade.Instance.SendNotification("HIDE_HERO_ALTAS_PANEL");
			Facade.Instance.SendNotification("SHOW_HERO_SKILL_PANEL", _heroData.tplID);
			_isDetail = true;
			_isSkill = false;
			_isAltas = true;
			_isChangeSkin = true;
			spDetaildBg.spriteName = "an_erji_1";
			spSkillUpBg.spriteName = "an_xuanzhong_1";
			imgAltasBg.spriteName = "an_erji_1";
		}
		else
		{
			Facade.Instance.SendNotification("HIDE_SKIN_CHANGE_PANEL");
			Facade.Instance.SendNotification("HIDE_HERO_SKILL_PANEL");
			Facade.Instance.SendNotification("HIDE_ONE_HERO_DETAIL_PANEL");
			Facade.Instance.SendNotification("HIDE_HERO_ALTAS_PANEL");
			_isSkill = true;
			spSkillUpBg.spriteName = "an_erji_1";
		}
		ChangeSkinBtnSprite.spriteName = "an_pifu_1";
	}

	/// <summary>
	/// Destroys the tutorial mask's UISprite component, which leaves its GameObject in place. It
	/// also destroys any slot copies that Advance still holds.
	/// </summary>
	public void Close()
	{
		UISprite mask = UIUtil.GetChildByName<UISprite>(base.gameObject, "toturial_imgMask", includeInactive: true);
		if (mask != null)
		{
			UnityEngine.Object.Destroy(mask);
		}
		foreach (GameObject clone in btnEquitMentClone)
		{
			if (clone != null)
			{
				UnityEngine.Object.Destroy(clone);
			}
		}
	}

	/// <summary>
	/// Marks the detail, skill and atlas panels closed and restores their backgrounds. The skin
	/// toggle and the panels themselves are left unchanged.
	/// </summary>
	public void ResetMark()
	{
		_isDetail = true;
		_isSkill = true;
		_isAltas = true;
		spDetaildBg.spriteName = "an_erji_1";
		spSkillUpBg.spriteName = "an_erji_1";
		imgAltasBg.spriteName = "an_erji_1";
	}

	/// <summary>
	/// Spawns the effect on the hero and plays the sound for type 1 or type 2. It must be called
	/// before Show, which recycles _goFx. For type 2, the evolution effect counts only the hero's
	/// own soul stones, unlike the refresh, which also adds the powerful ones.
	/// </summary>
	public void ShowAdvanceFx(int id, byte type)
	{
		_goFx = Pool.Get("FX_Advanced", goHeroAnimationHeroPos.transform, null);
		_goFx.transform.localPosition = Vector3.zero;
		if (type == 1)
		{
			Audio.PlayClip("Advance");
		}
		else if (type == 2)
		{
			Audio.PlayClip("Evolution");
			if (_heroData.dynamicData.star < 5 && ItemManager.instance.GetGoodsNum(_heroData.soulStoneTplID) >= _heroData.needSoulStone[_heroData.dynamicData.star])
			{
				goEvolutionFX.gameObject.GetComponent<UITexture>().enabled = true;
			}
			else
			{
				goEvolutionFX.gameObject.GetComponent<UITexture>().enabled = false;
			}
		}
	}

	/// <summary>
	/// Blocks touch for 3 seconds, then opens the advance panel (type 1) or evolution panel (type
	/// 2) with the hero's fresh data. After that it recycles the effect and restores touch. Any
	/// other type only waits and recycles.
	/// </summary>
	public IEnumerator Show(int id, byte type, bool isShow = false)
	{
		UICamera.disableTouch = true;
		yield return new WaitForSeconds(3f);
		if (type == 1)
		{
			Pool.GetUI<AdvanceSuccessPanel>("GUI_AdvanceSuccessPanel").UpdateAdvanceSuccessPanel(HeroManager.instance.GetHeroByPetid(id));
		}
		else if (type == 2)
		{
			Pool.GetUI<EvolutionSuccessPanel>("GUI_EvolutionSuccessPanel").UpdateEvolutionSuccessPanel(HeroManager.instance.GetHeroByPetid(id));
		}
		Pool.Recycle(_goFx);
		UICamera.disableTouch = false;
	}

	/// <summary>
	/// Adds a temporary TweenScale that grows the power label to 1.3 and back in ping-pong.
	/// Removing it after twice the duration (0.8 seconds) leaves one out-and-back cycle.
	/// </summary>
	private void _PlayFightPowerAnimation()
	{
		TweenScale tweenScale = txtFightPower.gameObject.AddComponent<TweenScale>();
		tweenScale.to = new Vector3
		{
			x = 1.3f,
			y = 1.3f,
			z = 1f
		};
		tweenScale.duration = 0.4f;
		tweenScale.style = UITweener.Style.PingPong;
		UnityEngine.Object.Destroy(tweenScale, 2f * tweenScale.duration);
	}

	/// <summary>
	/// Blocks touch and copies each slot button at depth 15, so the copies draw over the originals.
	/// Then it starts AdvanceLableShow, which sends the advance request. Every 0.1 seconds one copy
	/// flies to the hero and shrinks to zero over moveTime, then is destroyed. This assumes six
	/// buttons, since the clone array is fixed at six and the second loop covers its full length.
	/// </summary>
	private IEnumerator Advance()
	{
		UICamera.disableTouch = true;
		int i;
		for (i = 0; i < btnEquitMent.Count; i++)
		{
			btnEquitMentClone[i] = Pool.Get(btnEquitMent[i].gameObject, btnEquitMent[i].transform.position, btnEquitMent[i].transform.rotation);
			btnEquitMentClone[i].transform.parent = btnEquitMent[i].transform.parent;
			btnEquitMentClone[i].transform.localScale = btnEquitMent[i].transform.localScale;
			UISprite[] uisp = btnEquitMentClone[i].GetComponentsInChildren<UISprite>();
			foreach (UISprite sprite in uisp)
			{
				sprite.depth = 15;
			}
		}
		StartCoroutine(AdvanceLableShow());
		for (i = 0; i < btnEquitMentClone.Length; i++)
		{
			iTween.MoveTo(btnEquitMentClone[i], goHeroAnimationHeroPos.transform.position, moveTime);
			iTween.ScaleTo(btnEquitMentClone[i], Vector3.zero, moveTime);
			UnityEngine.Object.Destroy(btnEquitMentClone[i], moveTime);
			btnEquitMentClone[i] = null;
			yield return new WaitForSeconds(0.1f);
		}
		// Touch returns after the last copy starts moving, about 0.6 seconds in, not when the
		// flights end.
		Facade.Instance.SendNotification("UPDATE_SKIN_CHANGE_PANEL");
		UICamera.disableTouch = false;
	}

	/// <summary>
	/// Reads the hero's property data before sending the advance request and turns off the advance
	/// effect. Then it shows each nonzero equipsProperty as a floating label, 0.4 seconds apart.
	/// </summary>
	private IEnumerator AdvanceLableShow()
	{
		Dictionary<int, AllProperty> _addEquipsProperty = HeroManager.instance.GetHeroAllPropertyData(_heroData);
		proxy.ApplyAdvance(_heroData.tplID);
		Facade.Instance.SendNotification("UPDATE_SKILL_CONTENT");
		goAdvanceFX.GetComponent<UITexture>().enabled = false;
		foreach (int keys in _addEquipsProperty.Keys)
		{
			if (_addEquipsProperty[keys].equipsProperty != 0)
			{
				_PropertyLabelShow(_addEquipsProperty[keys].heroPropertyName, _addEquipsProperty[keys].equipsProperty);
				yield return new WaitForSeconds(0.4f);
			}
		}
		yield return new WaitForSeconds(0.1f);
	}

	public void PlayVictoryAnimation()
	{
		_heroWatcher.PlayVictoryAnimation();
	}
}
