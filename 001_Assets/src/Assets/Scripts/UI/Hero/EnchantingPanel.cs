/*
 * Shows a hero's equipment enchanting screen and keeps it in step with a PureMVC EnchantingProxy,
 * which holds the chosen materials and the previewed equipment exp. UpdateEnchantingPanel is the
 * central switch on EnchantState: it shows or hides NGUI groups, loads hero data from HeroManager
 * and reads per-grade costs and level tables from EnchantingManager. Click handlers either call
 * UpdateEnchantingPanel directly or send notifications such as "UPDATE_ENCHANTING_PANEL" through
 * the facade. The states must come in order. Select_Hero loads _heroData. Select_Equip then fills
 * _equipTplItem, the per-exp costs and the proxy's current equipment info, which Select_Material,
 * the enchant buttons and the cost labels read afterwards.
 */
using UnityEngine;


using System.Collections.Generic;

using System;

using System.Text;

using Basic.Managers;



/// <summary>
/// Panel subclass whose fields hold the hero and equipment selected so far. Layout widgets are
/// reached through pass-through properties over Layout_EnchantingPanel, which is fetched once and
/// cached.
/// </summary>
public class EnchantingPanel : Panel {



		//附魔材料的goodTpl中subtype=2

		private const int ENCHANT_MAT_SUBTYPE = 2;

		/// <summary>
		/// Passed as the state argument to UpdateEnchantingPanel. Each value picks one branch of
		/// its switch.
		/// </summary>
		public enum EnchantState {



				Not_Select_Hero = 0, //未选择英雄

				Select_Hero = 1, //选择了英雄

				Select_Equip = 2, //选择了装备

				Select_BackPack = 3, //选择了材料背包

				Select_Mismatch_Condition_Equip = 4, //选择了无法附魔的装备

				Select_Material = 5, //选择了背包材料

				No_Select_Material = 6, //没有选择材料

				Enchanting_Exp_Full = 7, //装备附魔满级

				Enchanting_Success = 8, //附魔成功

		}



		/// <summary>
		/// Width given to imgGoodsBg when no material grid or cost is shown: no hero, hero just
		/// chosen, or equipment at max level. minWidth is used whenever the material grid, cost or
		/// a mismatch notice is on screen.
		/// </summary>
		public const int maxWidth = 830;

		public const int minWidth = 643;



		private Layout_EnchantingPanel _mLayout;

		private HeroPhoto _heroPhoto;

		/// <summary>
		/// Pet id of the hero on screen. It is replaced only when UpdateEnchantingPanel gets a
		/// non-zero id, so calls using the default of 0 keep the current hero.
		/// </summary>
		private int _selectHeroId;

		private HeroData _heroData;

		/// <summary>
		/// Index into both the six equips widgets and _heroData.equips. _OnClickEquip sets it, and
		/// Select_Equip, the cost checks and the proxy calls read it.
		/// </summary>
		private int _selectEquipIndex;

		private string equipProperty;

		/// <summary>
		/// Stat rows for the selected equipment, keyed 3 to 20. _SingleEquipProperty rebuilds it on
		/// every Select_Equip, and _ShowEquipProperty formats it.
		/// </summary>
		private Dictionary<int, SingleProperty> _addSingleEquipProperty;

		/// <summary>
		/// Reused builder for the stats text. It is emptied at the start of each _ShowEquipProperty
		/// call, so it never allocates a new one per refresh.
		/// </summary>
		private StringBuilder _allEquipData;

		/// <summary>
		/// Enchanting level of the selected equipment. The slot loops in Select_Hero and
		/// Enchanting_Success overwrite it once per slot, so Select_Equip computes it again for
		/// _selectEquipIndex before it is shown.
		/// </summary>
		private int _equipEnchantingLevel;

		/// <summary>
		/// Level worked out from the proxy's currentEquipExp in Select_Material, used as the
		/// preview level once materials are picked.
		/// </summary>
		private int _tempEquipEnchantingLevel;

		/// <summary>
		/// Coin and diamond price per exp point, taken from the EnchantingTpl of the equipment's
		/// gradeColor. Select_Equip sets both for the selected slot.
		/// </summary>
		private int _perExpCostMoney;

		private int _perExpCostDiamond;

		/// <summary>
		/// Template of the equipment being worked on. The slot loops also overwrite it, which is
		/// another reason Select_Equip reloads it for the selected slot.
		/// </summary>
		private EquipTplItem _equipTplItem;

		/// <summary>
		/// Materials built and sorted in Select_BackPack. Its order is the order of phalanx.items,
		/// so an index found here also finds the on-screen cell.
		/// </summary>
		private List<ItemGoods> _materialList;

		/// <summary>
		/// Level at the last slider update. Select_Material subtracts it from the new preview level
		/// to get how many level-ups the slider should animate. Select_Equip resets it to the real
		/// level.
		/// </summary>
		public int _lastTempEquipEnchantingLevel;

		private EnchantingControl _enchantingControl;



		/// <summary>
		/// Lazy lookup of the layout component on this GameObject. Every widget property below goes
		/// through it.
		/// </summary>
		private Layout_EnchantingPanel _layout {

				get {

						if (_mLayout == null) {

								_mLayout = GetComponent<Layout_EnchantingPanel>();

						}

						return _mLayout;

				}

		}

		//英雄头像

		public HeroPhoto heroPhoto {

				// Gets the HeroPhoto component on the layout's heroPhoto object on first use, then
				// reuses it.
				get {

						if (_heroPhoto == null) {

								_heroPhoto = Pool.GetComponent<HeroPhoto>(_layout.heroPhoto);

						}

						return _heroPhoto;

				}

		}

		//英雄名字

		public UILabel txtHeroName { get { return _layout.txtHeroName; } }





		//附魔按钮

		public UIButton btnEnchanting { get { return _layout.btnEnchanting; } }

		//选择英雄按钮

		public UIButton btnSelectHero { get { return _layout.btnSelectHero; } }

		//一键附魔按钮

		public UIButton btnQuickEnchant { get { return _layout.btnQuickEnchant; } }



		//一键附魔父节点

		public GameObject goQuickEnchantParent { get { return _layout.goQuickEnchantParent; } }

		//材料不足时一键附魔要花费的钻石

		public UILabel txtDiamondCost { get { return _layout.txtDiamondCost; } }





		//附魔面板关闭按钮

		public UIButton btnClose { get { return _layout.btnClose; } }



		/// <summary>
		/// Optional button: _Init hides it only when it is assigned, which the UnityEngine.Object
		/// bool check tests.
		/// </summary>
		public UIButton btnWebClose { get { return _layout.btnWebClose; } }

		//临时当前附魔等级Lable

		public UILabel txtCurrentEnchantingLevel { get { return _layout.txtCurrentEnchantingLevel; } }

		//临时下一级附魔等级Lable

		public UILabel txtNextEnchantingLevel { get { return _layout.txtNextEnchantingLevel; } }

		//装备名字

		public UILabel txtEquipName { get { return _layout.txtEquipName; } }

		//装备级别

		public UILabel txtEquipLevel { get { return _layout.txtEquipLevel; } }

		//装备描述

		public UILabel txtEquipInfo { get { return _layout.txtEquipInfo; } }

		//装备描述父节点

		public GameObject goEquipDesParent { get { return _layout.goEquipDesParent; } }



		//提示

		public UILabel txtNotice { get { return _layout.txtNotice; } }

		//提示父节点

		public GameObject goNoticeParent { get { return _layout.goNoticeParent; } }



		//消耗的金币

		public UILabel txtCost { get { return _layout.txtCost; } }

		//选择附魔材料提示

		public UILabel txtBackPackDes { get { return _layout.txtBackPackDes; } }

		//共有6个装备控件

		public List<EquipDetail> equips { get { return _layout.equips; } }

		//装备附魔材料列表

		public AsynPhalanx phalanx { get { return _layout.phalanx; } }

		//附魔进度条

		public ProgressAnimationPlayer slider { get { return _layout.slider; } }

		//附魔进度

		public UILabel txtEnchantingProcess { get { return _layout.txtEnchantingProcess; } }

		//可附魔、正在附魔父节点

		public GameObject enchantingParent { get { return _layout.enchantingParent; } }

		//附魔经验父节点

		public GameObject enchantingProcessParent { get { return _layout.enchantingProcessParent; } }

		//当前附魔经验提示色

		public Color _noticeColor { get { return _layout._noticeColor; } }

		//icon

		public GameObject goIcon { get { return _layout.goIcon; } }

		//help

		public UIButton btnHelp { get { return _layout.btnHelp; } }

		// 灰色

		public Color32 desColor { get { return _layout.desColor; } }

		//绿色

		public Color32 addColor { get { return _layout.addColor; } }

		//背包底

		public UISprite imgGoodsBg { get { return _layout.imgGoodsBg; } }

		//有材料的时候消耗位置

		public Vector3 hasMaterialCostPos { get { return _layout.hasMaterialCostPos; } }

		//没有材料的时候消耗位置

		public Vector3 noMaterialCostPos { get { return _layout.noMaterialCostPos; } }



		/// <summary>
		/// Found on first use by a recursive child search for "NoticeParent". Reset is called on it
		/// every time the notice text changes or is cleared.
		/// </summary>
		public EnchantingControl m_enchantingControl {

				get {

						if (_enchantingControl == null) {

								GameObject temp = UIUtil.GetChildByName<Transform>(gameObject, "NoticeParent", true).gameObject;

								_enchantingControl = Pool.GetComponent<EnchantingControl>(temp);

						}

						return _enchantingControl;

				}

		}



		/// <summary>
		/// Looked up from the PureMVC facade on every access, not cached. All material selection,
		/// exp totals and enchant requests go through it.
		/// </summary>
		EnchantingProxy proxy {

				get {

						return PureMVC.Patterns.Facade.Instance.RetrieveProxy(EnchantingProxy.NAME) as EnchantingProxy;

				}

		}



		/// <summary>
		/// Resets the selection and subscribes every click handler. _Dispose removes each of these
		/// subscriptions, so any listener added here needs a matching removal there.
		/// </summary>
		protected override void _Init() {

				_selectHeroId = 0;

				_selectEquipIndex = 0;

				_equipEnchantingLevel = 0;

				equipProperty = string.Empty;

				_addSingleEquipProperty = new Dictionary<int, SingleProperty>();

				_allEquipData = new StringBuilder();

				equips.ForEach(item => {

						Pool.GetComponent<UIEventListener>(item.btnParent).onClick += _OnClickEquip;

				});

				Pool.GetComponent<UIEventListener>(btnEnchanting).onClick += _OnEnchantingClick;

				Pool.GetComponent<UIEventListener>(btnQuickEnchant).onClick += _OnQuickEnchantingClick;

				Pool.GetComponent<UIEventListener>(btnSelectHero).onClick += _OnHeroIconClick;

				Pool.GetComponent<UIEventListener>(heroPhoto).onClick += _OnHeroIconClick;

				Pool.GetComponent<UIEventListener>(btnClose).onClick += _OnCloseBtnClick;

				Pool.GetComponent<UIEventListener>(txtBackPackDes).onClick += _OnBackPackClick;

				Pool.GetComponent<UIEventListener>(btnHelp).onClick += _OnHelpClick;

				if (btnWebClose) {

						btnWebClose.gameObject.SetActive(false);

				}

				btnClose.gameObject.SetActive(true);



		}



		/// <summary>
		/// Stops a pending _HideNotice so it cannot fire after teardown. It also clears the proxy's
		/// materials so the next opening starts with none picked.
		/// </summary>
		protected override void _Dispose() {

				if (IsInvoking("_HideNotice")) {

						CancelInvoke("_HideNotice");

				}

				proxy.ClearAllMaterials();

				_equipTplItem = null;

				_materialList = null;

				equips.ForEach(item => {

						Pool.GetComponent<UIEventListener>(item.btnParent).onClick -= _OnClickEquip;

				});

				Pool.GetComponent<UIEventListener>(btnEnchanting).onClick -= _OnEnchantingClick;

				Pool.GetComponent<UIEventListener>(btnQuickEnchant).onClick -= _OnQuickEnchantingClick;

				Pool.GetComponent<UIEventListener>(btnSelectHero).onClick -= _OnHeroIconClick;

				Pool.GetComponent<UIEventListener>(heroPhoto).onClick -= _OnHeroIconClick;

				Pool.GetComponent<UIEventListener>(btnClose).onClick -= _OnCloseBtnClick;

				Pool.GetComponent<UIEventListener>(txtBackPackDes).onClick -= _OnBackPackClick;

				Pool.GetComponent<UIEventListener>(btnHelp).onClick -= _OnHelpClick;





		}

		protected override void _Opened() {

				base._Opened();

		}





		private void _OnHelpClick(GameObject go) {

				PureMVC.Patterns.Facade.Instance.SendNotification("SHOW_ENCHANTING_RULE_PANEL");

		}



		/// <summary>
		/// Diamonds needed equal the exp the equipment still lacks times the diamond price. For
		/// example, a total of 1000 exp, a current 400 and 2 diamonds per exp need 1200 diamonds.
		/// Select_Equip shows the same figure in txtDiamondCost.
		/// </summary>
		private void _OnQuickEnchantingClick(GameObject go) {

				//检查钻石是否足够

				if (PlayerManager.me.playerDiamond < (proxy.currentEnchatingEquip.GetAllExp() - _heroData.equips[_selectEquipIndex].dynamicData.enchantExp) * _perExpCostDiamond) {

						// Shows the diamond shortage alert and sends no request.
						Pool.GetUI<Alert>("GUI_Alert", true).ShowDiamondNotEnough(string.Empty);

						return;

				}

				// 发送一键附魔

				proxy.SendEnchantingEquip(ENCHANT_MAT_SUBTYPE, _heroData.tplID, (byte)_selectEquipIndex);



		}



		/// <summary>
		/// Finds which of the six slots was clicked by comparing its button GameObject to the
		/// sender. Equipment whose gradeColor is below 2 gets the mismatch notice here. Any other
		/// equipment goes through the "UPDATE_ENCHANTING_PANEL" notification.
		/// </summary>
		private void _OnClickEquip(GameObject go) {

				_selectEquipIndex = equips.IndexOf(equips.Find(item => {

						return item.btnParent.gameObject == go;

				}));

				// The equipment template is picked from baseEquipID by the hero's current
				// gradeIndex, so the same slot can map to different templates as the hero's grade
				// changes.
				EquipTplItem currentEquip = HeroManager.instance.GetEquipTpl(_heroData.equips[_selectEquipIndex].baseEquipID[_heroData.dynamicData.gradeIndex]);

				if(currentEquip.gradeColor < 2){

					UpdateEnchantingPanel(EnchantState.Select_Mismatch_Condition_Equip,_selectHeroId);

				}

				else

					PureMVC.Patterns.Facade.Instance.SendNotification("UPDATE_ENCHANTING_PANEL", new System.Object[] { EnchantState.Select_Equip, _selectHeroId });

		}



		/// <summary>
		/// Asks, through a notification, for the material grid for the current hero.
		/// </summary>
		private void _OnBackPackClick(GameObject go) {

				PureMVC.Patterns.Facade.Instance.SendNotification("UPDATE_ENCHANTING_PANEL", new System.Object[] { EnchantState.Select_BackPack, _selectHeroId });

		}



		/// <summary>
		/// Normal enchanting with the materials picked in the proxy. It stops at the first failing
		/// check, so no request is sent without materials or enough coins.
		/// </summary>
		private void _OnEnchantingClick(GameObject go) {

				//如果没有选择材料做提示

				if (proxy.GetAllMaterialsExp() <= 0) {

						UpdateEnchantingPanel(EnchantState.No_Select_Material);

						return;

				}

				//检查金钱是否足够

				if (PlayerManager.me.playerCoin < ((proxy.GetAllMaterialsExp() <= proxy.GetCurrentEquipAllEnchantingExp() - _heroData.equips[_selectEquipIndex].dynamicData.enchantExp) ? proxy.GetAllMaterialsExp() : proxy.GetCurrentEquipAllEnchantingExp() - _heroData.equips[_selectEquipIndex].dynamicData.enchantExp) * _perExpCostMoney) {

						Pool.GetUI<Alert>("GUI_Alert", true).ShowMoneyNotEnough(string.Empty);

						return;

				}



				// Sends 1 as the first argument, where the quick enchant sends
				// ENCHANT_MAT_SUBTYPE.
				proxy.SendEnchantingEquip(1, _heroData.tplID, (byte)_selectEquipIndex);

		}



		/// <summary>
		/// Sends two notifications: one hides this panel, and the other passes
		/// SevenGotoCmd.Type.Enchanting with "SEVEN_HIDE_TARGET_PANEL".
		/// </summary>
		private void _OnCloseBtnClick(GameObject go) {

				PureMVC.Patterns.Facade.Instance.SendNotification("HIDE_ENCHANTING_PANEL");

				PureMVC.Patterns.Facade.Instance.SendNotification("SEVEN_HIDE_TARGET_PANEL", SevenGotoCmd.Type.Enchanting);

		}



		/// <summary>
		/// Both the hero photo and the select-hero button open the hero picker. The picker's choice
		/// comes back in as selectHeroId.
		/// </summary>
		private void _OnHeroIconClick(GameObject go) {

				Audio.PlayClickOk();

				PureMVC.Patterns.Facade.Instance.SendNotification("SHOW_ENCHATING_SELECT_HERO_PANEL");

		}



		/// <summary>
		/// Redraws the panel for one state. selectHeroId updates the stored hero only when
		/// non-zero, so follow-up calls can leave it out. States after Select_Hero read _heroData,
		/// and states after Select_Equip read _equipTplItem, so calling them too early finds those
		/// fields unset.
		/// </summary>
		public void UpdateEnchantingPanel(EnchantState state = EnchantState.Not_Select_Hero, int selectHeroId = 0) {

				//选择了英雄

				if (selectHeroId != 0) {

						_selectHeroId = selectHeroId;

				}

				switch (state) {

				// Empty start screen: all six slots and every detail group are hidden. Only the
				// notice asking for a hero stays visible and is not auto-hidden.
				case EnchantState.Not_Select_Hero:

						//点击英雄头像，默认状态

						heroPhoto.UpdateContent(0, 0, "BG19");

						equips.ForEach(item => item.btnParent.gameObject.SetActive(false));

						goEquipDesParent.SetActive(false);

						phalanx.gameObject.SetActive(false);

						txtBackPackDes.gameObject.SetActive(false);

						goEquipDesParent.gameObject.SetActive(false);

						enchantingParent.gameObject.SetActive(false);

						enchantingProcessParent.gameObject.SetActive(false);

						goNoticeParent.SetActive(true);

						goQuickEnchantParent.SetActive(false);

						txtNotice.text = OTManager.Get("select_hero");

						m_enchantingControl.Reset();

						txtHeroName.text = string.Empty;

						imgGoodsBg.width = maxWidth;

						break;

				case EnchantState.Select_Hero:

						//选择了英雄

						imgGoodsBg.width = maxWidth;

						

						// Loads the hero fresh from HeroManager so the slot icons and levels show
						// current data.
						_heroData = HeroManager.instance.GetHeroByPetid(_selectHeroId);

						heroPhoto.UpdateContent(_heroData.dynamicData.star, _heroData.dynamicData.grade, _heroData.icon);

						// Assumes exactly six slots on both the widget list and the hero's
						// equipment. Each slot is reset to full alpha, undoing the dimming from an
						// earlier Select_Equip.
						for (int i = 0; i < 6; i++) {


								equips[i].btnParent.gameObject.SetActive(true);

								equips[i].widget.alpha = 1f;

								// Enabled slots show the template icon on all four button sprites,
								// a frame colored by gradeColor, and stars when the enchanting
								// level is above 0. Disabled slots get placeholder sprites, the
								// grade-1 color and a disabled button.
								if (_heroData.equips[i].dynamicData.isEnabled) {

										_equipTplItem = HeroManager.instance.GetEquipTpl(_heroData.equips[i].baseEquipID[_heroData.dynamicData.gradeIndex]);

										equips[i].imgFrame.spriteName = "bk_zhuangbei_01";

										equips[i].imgFrame.color = ItemManager.instance.GetGradeColor(((EquipTplItem)_equipTplItem).gradeColor);

										equips[i].imgIcon.spriteName = ((EquipTplItem)_equipTplItem).icon.ToString();

										equips[i].btnParent.normalSprite = ((EquipTplItem)_equipTplItem).icon.ToString();

										equips[i].btnParent.hoverSprite = ((EquipTplItem)_equipTplItem).icon.ToString();

										equips[i].btnParent.pressedSprite = ((EquipTplItem)_equipTplItem).icon.ToString();

										equips[i].btnParent.disabledSprite = ((EquipTplItem)_equipTplItem).icon.ToString();

										equips[i].btnParent.isEnabled = true;

										_equipEnchantingLevel = EnchantingManager.instance.GetEnchantingLevel(_heroData.equips[i].dynamicData.enchantExp, _equipTplItem.gradeColor);

										if (_equipEnchantingLevel > 0) {

												equips[i].starPhalanx.gameObject.SetActive(true);

												equips[i].starPhalanx.Reset(_equipEnchantingLevel, 1, _equipEnchantingLevel);

										} else {

												equips[i].starPhalanx.gameObject.SetActive(false);

										}

								} else {

										equips[i].imgFrame.spriteName = "bk_zhuangbei_01";

										equips[i].imgFrame.color = ItemManager.instance.GetGradeColor(1);

										equips[i].imgIcon.spriteName = "gocha";

										equips[i].btnParent.normalSprite = "gocha";

										equips[i].btnParent.hoverSprite = "gocha";

										equips[i].btnParent.pressedSprite = "gocha";

										equips[i].btnParent.disabledSprite = "gocha";

										equips[i].btnParent.isEnabled = false;

										equips[i].starPhalanx.gameObject.SetActive(false);

								}

						}

						goEquipDesParent.SetActive(true);

						phalanx.gameObject.SetActive(false);

						txtBackPackDes.gameObject.SetActive(false);

						goEquipDesParent.gameObject.SetActive(false);

						enchantingParent.gameObject.SetActive(false);

						enchantingProcessParent.gameObject.SetActive(false);

						goQuickEnchantParent.SetActive(false);

						// This prompt stays up until replaced, because isAutoHide is false.
						_ShowNotice(OTManager.Get("select_equip"),false);

						txtHeroName.text = _heroData.name;

						break;

				case EnchantState.Select_Equip:

						//选择装备

						Select_Equip();

						break;

				// Opens the material grid and narrows the background to make room for it.
				case EnchantState.Select_BackPack:

						//选装完附魔装备提示终止

						imgGoodsBg.width = minWidth;

						

						txtBackPackDes.gameObject.SetActive(false);

						phalanx.gameObject.SetActive(true);

						// Only goods whose template gives enchanting exp are listed. Goods with no
						// goodsEntity are left out, which also keeps the sort below away from null
						// entities.
						_materialList = ItemManager.instance.goods.FindAll(item => {

								if (item.goodsEntity != null && item.goodsEntity.enchantingExp > 0) {

										return true;

								}

								return false;

						});

						// Consumables of subtype ENCHANT_MAT_SUBTYPE come first, then each group
						// is sorted by ascending exp. For example, A (consumable, subtype 2, 50
						// exp), B (other, 10 exp) and C (consumable, subtype 2, 20 exp) sort as C,
						// A, B.
						_materialList.Sort(delegate(ItemGoods l, ItemGoods r)

								{ 



								bool ls = l.goodsType == ItemGoods.GoodsType.CONSUMABLE && l.goodsEntity.subtype == ENCHANT_MAT_SUBTYPE;

								bool rs = r.goodsType == ItemGoods.GoodsType.CONSUMABLE && r.goodsEntity.subtype == ENCHANT_MAT_SUBTYPE;

								if (ls && !rs)

									return -1;

								else if (!ls && rs)

									return 1;

								return l.goodsEntity.enchantingExp.CompareTo(r.goodsEntity.enchantingExp);



								}

							);

						// Drops any earlier picks, because the grid is rebuilt from scratch and
						// old selections would no longer match its cells.
						proxy.ClearAllMaterials();

						int count = _materialList.Count;

						// The first argument is count/6 rounded up and the second is count capped
						// at 6. For 14 materials that gives 3 and 6. For 0 materials, integer
						// division gives 1 and 0.
						phalanx.Build<EnchantingMaterialItem, ItemGoods>((count - 1) / 6 + 1, count >= 6 ? 6 : count, _materialList.ToArray());

						break;

				// Runs after each material pick to refresh the cost, the picked-material animation
				// and the exp preview.
				case EnchantState.Select_Material:

						//选择了附魔材料

						imgGoodsBg.width = minWidth;

						

						goNoticeParent.SetActive(false);

						if (proxy.GetAllMaterialsExp() > 0) {

								// Same capped coin cost as _OnEnchantingClick, so the label
								// matches what the enchant button checks.
								txtCost.text = ((proxy.GetAllMaterialsExp() <= proxy.GetCurrentEquipAllEnchantingExp() - _heroData.equips[_selectEquipIndex].dynamicData.enchantExp) ? proxy.GetAllMaterialsExp() : proxy.GetCurrentEquipAllEnchantingExp() - _heroData.equips[_selectEquipIndex].dynamicData.enchantExp) * _perExpCostMoney + string.Empty;

								txtCost.transform.localPosition = hasMaterialCostPos;

								goIcon.SetActive(true);

						} else {

								txtCost.text = OTManager.Get("no_material_add");

								txtCost.transform.localPosition = noMaterialCostPos;

								goIcon.SetActive(false);

						}



						// A freshly picked material flies from its grid cell toward the progress
						// label, and a floating "+exp" label is shown.
						if (proxy.currentSelectMaterial != null) {

								_ShowEnchantingMaterial();

								_ShowEnchantingExp(proxy.currentSelectMaterial.goodsEntity.enchantingExp.ToString());

						}

						_tempEquipEnchantingLevel = EnchantingManager.instance.GetEnchantingLevel(proxy.currentEquipExp, _equipTplItem.gradeColor);

						// Below the equipment's total exp, the bar shows progress inside the
						// preview level. For example, with a last level of 2 and a preview level
						// of 3, the slider gets 1 and then the new rate.
						if (proxy.currentEquipExp < proxy.GetCurrentEquipAllEnchantingExp()) {

								int maxExp = EnchantingManager.instance.GetCurrentLevelMaxChantingExp(_equipTplItem.gradeColor, _tempEquipEnchantingLevel);

								// The slider moves only when the level's exp fits within that
								// level's cap. The text labels below are updated in either case.
								if (proxy.GetCurrentLevelExp() <= maxExp) {

										float processRate = (float)proxy.GetCurrentLevelExp() / maxExp;

										int sliderNumber = _tempEquipEnchantingLevel - _lastTempEquipEnchantingLevel;

										_lastTempEquipEnchantingLevel = _tempEquipEnchantingLevel;

										slider.SetValue(processRate, sliderNumber);

								}

								txtEnchantingProcess.text = proxy.GetCurrentLevelExp() + "/" + maxExp;

								txtCurrentEnchantingLevel.text = OTManager.Get("enchant_level" + _tempEquipEnchantingLevel);

								txtNextEnchantingLevel.text = OTManager.Get("enchant_level" + (_tempEquipEnchantingLevel + 1));

						} else if (proxy.currentEquipExp >= proxy.GetCurrentEquipAllEnchantingExp()) {

								slider.SetValue(1f, 0f);

								int enchantingExp = EnchantingManager.instance.GetCurrentLevelMaxChantingExp(_equipTplItem.gradeColor, _tempEquipEnchantingLevel - 1);

								txtEnchantingProcess.text = enchantingExp + "/" + enchantingExp;

								txtCurrentEnchantingLevel.text = OTManager.Get("enchant_level" + (_tempEquipEnchantingLevel - 1));

								txtNextEnchantingLevel.text = OTManager.Get("enchant_level" + (_tempEquipEnchantingLevel));

						}



						break;

				// After a successful enchant, the hero is reloaded using the stored hero's tplID
				// so the new exp is visible. The slots are redrawn, and Select_Equip refreshes the
				// selected equipment's details.
				case EnchantState.Enchanting_Success:

						//附魔反馈

						imgGoodsBg.width = minWidth;

						

						_heroData = HeroManager.instance.GetHeroByPetid(_heroData.tplID);

						_ShowNotice(OTManager.Get("enchanting_success"),true);

						for (int i = 0; i < 6; i++) {

								equips[i].btnParent.gameObject.SetActive(true);

								if (_heroData.equips[i].dynamicData.isEnabled) {

										_equipTplItem = HeroManager.instance.GetEquipTpl(_heroData.equips[i].baseEquipID[_heroData.dynamicData.gradeIndex]);

										equips[i].imgFrame.spriteName = "bk_zhuangbei_01";

										equips[i].imgFrame.color = ItemManager.instance.GetGradeColor(((EquipTplItem)_equipTplItem).gradeColor);

										equips[i].imgIcon.spriteName = ((EquipTplItem)_equipTplItem).icon.ToString();

										equips[i].btnParent.normalSprite = ((EquipTplItem)_equipTplItem).icon.ToString();

										equips[i].btnParent.hoverSprite = ((EquipTplItem)_equipTplItem).icon.ToString();

										equips[i].btnParent.pressedSprite = ((EquipTplItem)_equipTplItem).icon.ToString();

										equips[i].btnParent.disabledSprite = ((EquipTplItem)_equipTplItem).icon.ToString();

										equips[i].btnParent.isEnabled = true;

										_equipEnchantingLevel = EnchantingManager.instance.GetEnchantingLevel(_heroData.equips[i].dynamicData.enchantExp, _equipTplItem.gradeColor);

										// Costs are overwritten on each enabled slot here. The
										// final Select_Equip call sets them again for the selected
										// slot.
										_perExpCostMoney = EnchantingManager.instance.GetEnchantingTpl(_equipTplItem.gradeColor).enchanting_cost;

										_perExpCostDiamond = EnchantingManager.instance.GetEnchantingTpl(_equipTplItem.gradeColor).diamond_cost;

										if (_equipEnchantingLevel > 0) {

												equips[i].starPhalanx.gameObject.SetActive(true);

												equips[i].starPhalanx.Reset(_equipEnchantingLevel, 1, _equipEnchantingLevel);

										} else {

												equips[i].starPhalanx.gameObject.SetActive(false);

										}

								} else {

										equips[i].imgFrame.spriteName = "bk_zhuangbei_01";

										equips[i].imgIcon.spriteName = "gocha";

										equips[i].btnParent.normalSprite = "gocha";

										equips[i].btnParent.hoverSprite = "gocha";

										equips[i].btnParent.pressedSprite = "gocha";

										equips[i].btnParent.disabledSprite = "gocha";

										equips[i].btnParent.isEnabled = false;

										equips[i].starPhalanx.gameObject.SetActive(false);

								}

						}

						Select_Equip();

						break;

				// Shown for equipment rejected by _OnClickEquip because its gradeColor is below 2.
				// The notice hides itself after one second.
				case EnchantState.Select_Mismatch_Condition_Equip:

					imgGoodsBg.width = minWidth;

						_ShowNotice(OTManager.Get("select_mismatch_condition_equip"),true);

						break;

				case EnchantState.Enchanting_Exp_Full:

						//装备经验满级

						_ShowNotice(OTManager.Get("enchanting_exp_full"),true);

						break;

				case EnchantState.No_Select_Material:

						//没有选择材料

						_ShowNotice(OTManager.Get("no_material_add"),true);

						break;

				}



		}



		/// <summary>
		/// Cancels any pending hide first, so an older timer cannot clear this newer text early. An
		/// auto-hiding notice disappears after one second.
		/// </summary>
		private void _ShowNotice(string notice, bool isAutoHide = true) {

				if (IsInvoking("_HideNotice")) {

						CancelInvoke("_HideNotice");

				}

				goNoticeParent.SetActive(true);

				txtNotice.text = notice;

				m_enchantingControl.Reset();

				if (isAutoHide) {

						Invoke("_HideNotice", 1f);

				}

		}

		//选择了装备

		void Select_Equip() {

				//装备

				proxy.ClearAllMaterials();

				// Prepares the selected slot: it shows the details groups and puts the cost label
				// in its no-material position. Because the proxy's materials were just cleared
				// above, the cost text starts as the no-material message.
				txtBackPackDes.gameObject.SetActive(true);

				phalanx.gameObject.SetActive(false);

				goEquipDesParent.gameObject.SetActive(true);

				enchantingParent.gameObject.SetActive(true);

				enchantingProcessParent.gameObject.SetActive(true);

				goNoticeParent.SetActive(true);

				goIcon.SetActive(false);

				txtCost.transform.localPosition = noMaterialCostPos;

				if (IsInvoking("_HideNotice")) {

						CancelInvoke("_HideNotice");

				}

				// Reloads the template, costs and level for the selected slot only, replacing
				// values the slot loops may have left from another slot.
				_equipTplItem = HeroManager.instance.GetEquipTpl(_heroData.equips[_selectEquipIndex].baseEquipID[(int)_heroData.dynamicData.gradeIndex]);

				_perExpCostMoney = EnchantingManager.instance.GetEnchantingTpl(_equipTplItem.gradeColor).enchanting_cost;

				_perExpCostDiamond = EnchantingManager.instance.GetEnchantingTpl(_equipTplItem.gradeColor).diamond_cost;

				_equipEnchantingLevel = EnchantingManager.instance.GetEnchantingLevel(_heroData.equips[_selectEquipIndex].dynamicData.enchantExp, _equipTplItem.gradeColor);

				// Sets the baseline for the slider so the first material pick counts level-ups
				// from the real level.
				_lastTempEquipEnchantingLevel = _equipEnchantingLevel;

				txtEquipName.text = ((EquipTplItem)_equipTplItem).name;

				txtEquipLevel.text = OTManager.Get("enchant_level" + _equipEnchantingLevel);

				// Passes the grade's EnchantingTpl and the real exp to the proxy.
				// GetCurrentLevelExp and the total-exp queries used below and in Select_Material
				// depend on this call coming first.
				proxy.SetCurrentEquipInfo(EnchantingManager.instance.GetEnchantingTpl(_equipTplItem.gradeColor), _heroData.equips[_selectEquipIndex].dynamicData.enchantExp);

				// Dims every slot but the selected one to half alpha.
				for (int i = 0; i < equips.Count; i++) {

						if (_selectEquipIndex != i) {

								equips[i].widget.alpha = 0.5f;

						} else {

								equips[i].widget.alpha = 1f;

						}

				}

				// At max level, quick enchant is hidden and the bar is reset. Disabling the
				// backpack label's collider stops _OnBackPackClick from opening the grid, and the
				// background goes back to full width.
				if (_equipEnchantingLevel == EnchantingManager.instance.GetEnchantingTpl(_equipTplItem.gradeColor).GetMaxEnchantingLevel()) {

						goQuickEnchantParent.SetActive(false);

						slider.AddAndPlay(0f, false);

						txtCurrentEnchantingLevel.text = string.Empty;

						txtNextEnchantingLevel.text = string.Empty;

						txtEnchantingProcess.text = OTManager.Get("max_enchanting_level");

						txtNotice.text = OTManager.Get("max_enchanting_level");

						m_enchantingControl.Reset();

						txtBackPackDes.text = OTManager.Get("max_enchanting_level");

						txtBackPackDes.collider.enabled = false;

						enchantingParent.SetActive(false);

						imgGoodsBg.width = maxWidth;

						//面板变大

				} else {

					imgGoodsBg.width = minWidth;



					// Quick enchant is shown only when the player's VIP template, indexed by VIP
					// level, has can_quick_enchanting above 0.
					goQuickEnchantParent.SetActive(TPLManager.instance.vipTplItems[PlayerManager.me.playerVipLevel].can_quick_enchanting > 0);



					txtNotice.text = OTManager.Get("select_material");

					m_enchantingControl.Reset();

					// The need-exp table is indexed by the current level to show the exp this
					// level needs.
					txtEnchantingProcess.text = proxy.GetCurrentLevelExp() + "/" + EnchantingManager.instance.GetEnchantingTpl(_equipTplItem.gradeColor).GetNeedEnchantingExp()[_equipEnchantingLevel];

					slider.AddAndPlay((float)proxy.GetCurrentLevelExp() / (float)EnchantingManager.instance.GetCurrentLevelMaxChantingExp(_equipTplItem.gradeColor, _equipEnchantingLevel), false);

					txtCurrentEnchantingLevel.text = OTManager.Get("enchant_level" + _equipEnchantingLevel);

					txtNextEnchantingLevel.text = OTManager.Get("enchant_level" + (_equipEnchantingLevel + 1));

					txtBackPackDes.text = OTManager.Get("get_material");

					txtBackPackDes.collider.enabled = true;



				}

				txtCost.text = OTManager.Get("no_material_add");

				// Same figure the quick-enchant diamond check compares against.
				txtDiamondCost.text = ((proxy.currentEnchatingEquip.GetAllExp() - _heroData.equips[_selectEquipIndex].dynamicData.enchantExp) * _perExpCostDiamond) + (string.Empty);

				//当前选择装备的所有属性

				_SingleEquipProperty(_selectEquipIndex);

				//提示装备属性

				_ShowEquipProperty();

		}



		/// <summary>
		/// Called by name through Invoke and CancelInvoke, so renaming it silently breaks the
		/// auto-hide.
		/// </summary>
		private void _HideNotice() {

				goNoticeParent.SetActive(false);

				txtNotice.text = string.Empty;

				m_enchantingControl.Reset();

		}



		/// <summary>
		/// Rebuilds the stat dictionary from the equipment's base template values, with keys 3 to
		/// 20 for 18 stats. A fresh dictionary is needed because Add throws on a key that is
		/// already present.
		/// </summary>
		private void _SingleEquipProperty(int equipId) {

				EquipData equipTempData = _heroData.equips[equipId];

				_addSingleEquipProperty = new Dictionary<int, SingleProperty>();

				_CreateSingleEquipProperty(3, HeroManager.OtherAddProperty.strength.ToString(), equipTempData.tpl.strength);

				_CreateSingleEquipProperty(4, HeroManager.OtherAddProperty.intelligence.ToString(), equipTempData.tpl.intelligence);

				_CreateSingleEquipProperty(5, HeroManager.OtherAddProperty.agility.ToString(), equipTempData.tpl.agility);

				_CreateSingleEquipProperty(6, HeroManager.OtherAddProperty.maxhealth.ToString(), equipTempData.tpl.maxhealth);

				_CreateSingleEquipProperty(7, HeroManager.OtherAddProperty.attack.ToString(), equipTempData.tpl.attack);

				_CreateSingleEquipProperty(8, HeroManager.OtherAddProperty.magic.ToString(), equipTempData.tpl.magic);

				_CreateSingleEquipProperty(9, HeroManager.OtherAddProperty.defense.ToString(), equipTempData.tpl.defense);

				_CreateSingleEquipProperty(10, HeroManager.OtherAddProperty.anti_magic.ToString(), equipTempData.tpl.antimagic);

				_CreateSingleEquipProperty(11, HeroManager.OtherAddProperty.phy_crit.ToString(), equipTempData.tpl.phycrit);

				_CreateSingleEquipProperty(12, HeroManager.OtherAddProperty.magic_crit.ToString(), equipTempData.tpl.magiccrit);

				_CreateSingleEquipProperty(13, HeroManager.OtherAddProperty.hpspeed.ToString(), equipTempData.tpl.hpspeed);

				_CreateSingleEquipProperty(14, HeroManager.OtherAddProperty.mpspeed.ToString(), equipTempData.tpl.mpspeed);

				_CreateSingleEquipProperty(15, HeroManager.OtherAddProperty.phy_pen.ToString(), equipTempData.tpl.phypen);

				_CreateSingleEquipProperty(16, HeroManager.OtherAddProperty.magic_pen.ToString(), equipTempData.tpl.magicpen);

				_CreateSingleEquipProperty(17, HeroManager.OtherAddProperty.vampire.ToString(), equipTempData.tpl.vampire);

				_CreateSingleEquipProperty(18, HeroManager.OtherAddProperty.cure.ToString(), equipTempData.tpl.cure);

				_CreateSingleEquipProperty(19, HeroManager.OtherAddProperty.dodge.ToString(), equipTempData.tpl.dodge);

				_CreateSingleEquipProperty(20, HeroManager.OtherAddProperty.energy_cost_dec.ToString(), equipTempData.tpl.energycostdec);

		}



		private void _CreateSingleEquipProperty(int index, string name, int property) {

				SingleProperty singleProperty = new SingleProperty();

				// Display names come from localization keys made of "Hero_" plus the
				// HeroManager.OtherAddProperty enum name.
				singleProperty.singlePropertyName = OTManager.Get("Hero_" + name);

				singleProperty.singleEquipProperty = property;

				_addSingleEquipProperty.Add(index, singleProperty);

		}



		/// <summary>
		/// Writes one line per stat with a non-zero value, wrapped in NGUI color markup. At level 0
		/// only the base value is shown. At higher levels a bonus from
		/// EnchantingManager.GetNearestInt is added, given the value times 100 and 0.2 times the
		/// level; for example, level 3 passes 0.6.
		/// </summary>
		private void _ShowEquipProperty() {

				txtEquipInfo.text = string.Empty;

				// Empties the shared builder before refilling it.
				_allEquipData.Remove(0, _allEquipData.Length);

				foreach (int index in _addSingleEquipProperty.Keys) {

						if (_addSingleEquipProperty[index].singleEquipProperty != 0) {

								if (_equipEnchantingLevel == 0) {

										_allEquipData.Append(UIUtil.GetColorCode(desColor, _addSingleEquipProperty[index].singlePropertyName + " : "));

										_allEquipData.Append(UIUtil.GetColorCode(desColor, "[f16a2e]" + _addSingleEquipProperty[index].singleEquipProperty.ToString() + "[-]") + "\n");

								} else {

										_allEquipData.Append(UIUtil.GetColorCode(desColor, _addSingleEquipProperty[index].singlePropertyName + ":"));

										_allEquipData.Append(UIUtil.GetColorCode(desColor, "[f16a2e]" + _addSingleEquipProperty[index].singleEquipProperty.ToString() + "[-]"));

										_allEquipData.Append(UIUtil.GetColorCode(addColor, "+[cea85f]" + EnchantingManager.instance.GetNearestInt(_addSingleEquipProperty[index].singleEquipProperty * 100, 0.2f * _equipEnchantingLevel).ToString()) + "[-]" + "\n");

								}

						}

				}

				txtEquipInfo.text = _allEquipData.ToString();



		}



		/// <summary>
		/// Clones the progress label as a floating "+exp" text. It starts 0.1 world units above the
		/// label, moves up to 0.2 above it over one second with iTween, and is destroyed after one
		/// second.
		/// </summary>
		private void _ShowEnchantingExp(string exp) {

				UILabel tempLable = Instantiate(txtEnchantingProcess, txtEnchantingProcess.transform.position + 0.1f * Vector3.up, txtEnchantingProcess.transform.rotation) as UILabel;

				tempLable.transform.parent = txtEnchantingProcess.transform.parent;

				tempLable.transform.localScale = txtEnchantingProcess.transform.localScale;



				tempLable.alpha = 1f;

				tempLable.color = _noticeColor;

				// Height and font size are both set to 40 so the larger text is not clipped.
				tempLable.SetDimensions(tempLable.width, 40);

				tempLable.fontSize = 40;

				tempLable.text = "+" + exp;

				iTween.MoveTo(tempLable.gameObject, new Vector3(txtEnchantingProcess.transform.position.x, txtEnchantingProcess.transform.position.y + 0.2f, txtEnchantingProcess.transform.position.z), 1f);

				Destroy(tempLable.gameObject, 1f);





		}



		/// <summary>
		/// Takes a pooled "GUI_SelectMaterial" object under this panel and places it on the grid
		/// cell of the picked material. It then tweens the object toward the progress label and
		/// destroys it after half a second. The cell lookup depends on phalanx.items following
		/// _materialList's order.
		/// </summary>
		private void _ShowEnchantingMaterial() {

				GameObject tempObject = Pool.Get("GUI_SelectMaterial", transform, null);

				tempObject.transform.position = phalanx.items[_materialList.IndexOf(proxy.currentSelectMaterial)].transform.position;

				tempObject.transform.localScale = Vector3.one;

				Pool.GetComponent<SelectMaterial>(tempObject).UpdateSelectMaterial(proxy.currentSelectMaterial.goodsEntity.icon, proxy.currentSelectMaterial.goodsEntity.quality);

				Pool.GetComponent<SelectMaterial>(tempObject).PlayTween(tempObject.transform, txtEnchantingProcess.transform);

				Destroy(tempObject.gameObject, 0.5f);

		}

}
