/*
 * Shows the player's backpack as a four-column grid that is filtered by tab. _Init pushes a town
 * UI state, hooks up the tab and close buttons, and outlines the All tab. _Opened then fills the
 * grid with every item. Each tab click filters ItemManager's goods again, sorts them and rebuilds
 * the phalanx. _nowShowGoodsTypes remembers the last filter, so UpdateContent can redraw the same
 * tab. _Dispose undoes this setup: it resets the outline controller, unhooks the buttons and pops
 * the state pushed in _Init.
 */
using System;
using System.Collections.Generic;
using NetProtocol;
using PureMVC.Interfaces;
using PureMVC.Patterns;
using UnityEngine;

public class BackpackPanel : Panel {
	#region Prop && Members

	private Layout_BackpackPanel _mLayout;
	/// <summary>
	/// Finds Layout_BackpackPanel on first use and caches it; every public getter below reads
	/// through it.
	/// </summary>
	private Layout_BackpackPanel _layout {
		get {
			if (_mLayout == null) {
				_mLayout = GetComponent<Layout_BackpackPanel>(); 
			} return _mLayout;
		}
	}

	public AsynPhalanx phalanx			{ get { return _layout.phalanx; } }
	public UIButton allBtn				{ get { return _layout.allBtn; } }
	public UIButton materialsBtn		{ get { return _layout.materialsBtn; } }
	public UIButton chipsBtn			{ get { return _layout.chipsBtn; } }
	public UIButton consumableBtn		{ get { return _layout.consumableBtn; } }
	public UIButton equipmentBtn		{ get { return _layout.equipmentBtn; } }
	public UIButton btnClose			{ get { return _layout.btnClose; } }
	public UIButton btnWebClose			{ get { return _layout.btnWebClose; } }
	public UIScrollView mainScrollView	{ get { return _layout.mainScrollView; } }
	public UISprite bgSprite			{ get { return _layout.bgSprite; } }

	public int offsetDepth				{ get { return _layout.offsetDepth; } }

	public Color hoverColor				{ get { return _layout.hoverColor; } }
	public string offsetSpriteName		{ get { return _layout.offsetSpriteName; } }
	public int offsetWidth				{ get { return _layout.offsetWidth; } }

	/// <summary>
	/// Holds the filter from the most recent UpdateContentByGoodsType call. It stays null until the
	/// first such call.
	/// </summary>
	private ItemGoods.GoodsType[] _nowShowGoodsTypes;
	private MutualDepthController _layerManager;

	#endregion

	#region Override

	protected override void _Init(){
		Facade.Instance.SendNotification("PUSH_TOWNUI_STATE", TownUIBase.State.Bar_Menu_DisableTask);
		_RegisterButtonEvent();
		_InitLayerManager();
		// This must come after _InitLayerManager, because Outline uses the controller created
		// there.
		_layerManager.Outline(allBtn.gameObject.GetComponentInChildren<UISprite>(), offsetDepth, true);
	}

	protected override void _Opened() {
		base._Opened();
		UpdateContentByGoodsType(ItemGoods.GoodsType.ALL);
	}

	#endregion

	#region Func

	private void _InitLayerManager () {
		_layerManager = new MutualDepthController();
		// Registers all five tab sprites, each with the same offset sprite name and width from the
		// layout.
		_layerManager.Add(allBtn.gameObject.GetComponentInChildren<UISprite>(), offsetSpriteName, offsetWidth);
		_layerManager.Add(materialsBtn.gameObject.GetComponentInChildren<UISprite>(), offsetSpriteName, offsetWidth);
		_layerManager.Add(chipsBtn.gameObject.GetComponentInChildren<UISprite>(), offsetSpriteName, offsetWidth);
		_layerManager.Add(consumableBtn.gameObject.GetComponentInChildren<UISprite>(), offsetSpriteName, offsetWidth);
		_layerManager.Add(equipmentBtn.gameObject.GetComponentInChildren<UISprite>(), offsetSpriteName, offsetWidth);
	}

	/// <summary>
	/// 更新面板内容
	/// </summary>
	public void UpdateContent () {
		UpdateContentByGoodsType(_nowShowGoodsTypes);
	}

	/// <summary>
	/// 根据道具类型更新背包内容
	/// </summary>
	/// <param name="goodsTypes">要更新的道具类型，传入ALL则为查看所有</param>
	public void UpdateContentByGoodsType (params ItemGoods.GoodsType[] goodsTypes) {
		var goods = new List<ItemGoods>();

		foreach (var it in ItemManager.instance.goods) {
			// An item is kept when its type is in the list or when the list contains ALL. Example:
			// with {MATERIALS} a CHIPS item is skipped, and with {ALL, CHIPS} every item is kept.
			if ( !Array.Exists(goodsTypes, type => type == it.goodsType) && !Array.Exists(goodsTypes, type => type == ItemGoods.GoodsType.ALL) )
				continue;
			goods.Add(it);
		}

		int count = goods.Count;
		int colNums = 4;

		//按照类型、品质排序
		Comparison<ItemGoods> comparer = (a,b) => {
			if(a.goodsType!=b.goodsType){
				return (_GetSortKey(a.goodsType)).CompareTo(_GetSortKey(b.goodsType));
			}
			if(a.goodsEntity!=null && b.goodsEntity!=null){
				if(a.goodsEntity.quality!=b.goodsEntity.quality){
					return a.goodsEntity.quality.CompareTo(b.goodsEntity.quality);
				}
			}
			return a.goodsId.CompareTo(b.goodsId);
		};
		goods.Sort(comparer);
		// The row count rounds up as (count - 1) / 4 + 1, so 9 items give 3 rows and 8 give 2.
		// With 0 items, -1 / 4 truncates to 0, which gives 1 row.
		phalanx.Build<BackPackItemSlot,ItemGoods>((count-1) / colNums + 1, colNums, goods.ToArray());

		//重设背包表现位置
		mainScrollView.ResetPosition();
		// Saved after the rebuild so that UpdateContent repeats this filter.
		_nowShowGoodsTypes = goodsTypes;
	}

	/// <summary>
	/// Any type not listed here, such as HERO or GOODS_TYPE_NO_ANIMATION_PACKAGE, gets 999 and
	/// sorts after all the others.
	/// </summary>
	private int _GetSortKey(ItemGoods.GoodsType goodsType){
		switch(goodsType){
		case ItemGoods.GoodsType.EQUIPMENTS:
			return 1;
		case ItemGoods.GoodsType.MATERIALS:
			return 2;
		case ItemGoods.GoodsType.CHIPS:
			return 3;
		case ItemGoods.GoodsType.CONSUMABLE:
		case ItemGoods.GoodsType.GARBAGE:
		case ItemGoods.GoodsType.GOODS_TYPE_PACKAGE:
		case ItemGoods.GoodsType.GOODS_TYPE_VIRTUAL_PACKAGE:
			return 4;
		default:
			return 999;
		}
	}

	#endregion

	#region Dispose

	protected override void _Dispose() {
		_layerManager.Reset();
		_RemoveButtonEvent();
		Facade.Instance.SendNotification("POP_TOWNUI_STATE", TownUIBase.State.Bar_Menu_DisableTask);
	}

	#endregion

	#region Register

	/// <summary>
	/// Each tab handler plays the OK click sound, outlines the clicked tab's sprite and then
	/// filters the grid.
	/// </summary>
	private void _OnClickAllBtn (GameObject go) {
		_PlayOnClickBtnSound();
		_layerManager.Outline(go.GetComponentInChildren<UISprite>(), offsetDepth, true);
		//显示所有道具
		UpdateContentByGoodsType(ItemGoods.GoodsType.ALL);
	}

	private void _OnClickMaterialBtn (GameObject go) {
		_PlayOnClickBtnSound();
		_layerManager.Outline(go.GetComponentInChildren<UISprite>(), offsetDepth, true);
		//显示材料栏道具
		UpdateContentByGoodsType(ItemGoods.GoodsType.MATERIALS);
	}

	private void _OnClickChipsBtn (GameObject go) {
		_PlayOnClickBtnSound();
		_layerManager.Outline(go.GetComponentInChildren<UISprite>(), offsetDepth, true);
		//显示碎片栏道具
		UpdateContentByGoodsType(ItemGoods.GoodsType.CHIPS);
	}

	/// <summary>
	/// This tab groups five types. GOODS_TYPE_NO_ANIMATION_PACKAGE has sort key 999, so those items
	/// appear after the other four types.
	/// </summary>
	private void _OnClickConsumableBtn (GameObject go) {
		_PlayOnClickBtnSound();
		_layerManager.Outline(go.GetComponentInChildren<UISprite>(), offsetDepth, true);
		//显示礼包栏道具
		UpdateContentByGoodsType(ItemGoods.GoodsType.CONSUMABLE,
			ItemGoods.GoodsType.GARBAGE,
			ItemGoods.GoodsType.GOODS_TYPE_PACKAGE,
			ItemGoods.GoodsType.GOODS_TYPE_VIRTUAL_PACKAGE,
			ItemGoods.GoodsType.GOODS_TYPE_NO_ANIMATION_PACKAGE
		);
	}

	private void _OnClickEquipmentBtn (GameObject go) {
		_PlayOnClickBtnSound();
		_layerManager.Outline(go.GetComponentInChildren<UISprite>(), offsetDepth, true);
		//显示装备栏道具
		UpdateContentByGoodsType(ItemGoods.GoodsType.EQUIPMENTS);
	}

	private void _OnClickCloseBtn (GameObject go) {
		// Close outlines with depth 1 instead of offsetDepth and plays the return sound instead of
		// the OK sound.
		_layerManager.Outline(go.GetComponentInChildren<UISprite>(), 1, true);
		Audio.PlayClickReturn();
		Facade.Instance.SendNotification(BackPackNotes.HIDE_BACKPACK);
		// The right bar is shown only when Panel.allPanels is empty after HIDE_BACKPACK has been
		// sent.
		if(Panel.allPanels.Count <= 0){
			Facade.Instance.SendNotification("SHOW_TOWNUI_RIGHT_BAR");
		}
	}

	private void _PlayOnClickBtnSound () {
		Audio.PlayClickOk();
	}

	/// <summary>
	/// Handlers are added with +=, so each call adds another copy; _RemoveButtonEvent takes off the
	/// same six handlers.
	/// </summary>
	private void _RegisterButtonEvent () {
		Pool.GetComponent<UIEventListener>(allBtn).onClick += _OnClickAllBtn;
		Pool.GetComponent<UIEventListener>(materialsBtn).onClick += _OnClickMaterialBtn;
		Pool.GetComponent<UIEventListener>(chipsBtn).onClick += _OnClickChipsBtn;
		Pool.GetComponent<UIEventListener>(consumableBtn).onClick += _OnClickConsumableBtn;
		Pool.GetComponent<UIEventListener>(equipmentBtn).onClick += _OnClickEquipmentBtn;
		Pool.GetComponent<UIEventListener>(btnClose).onClick += _OnClickCloseBtn;
	}

	private void _RemoveButtonEvent () {
		Pool.GetComponent<UIEventListener>(allBtn).onClick -= _OnClickAllBtn;
		Pool.GetComponent<UIEventListener>(materialsBtn).onClick -= _OnClickMaterialBtn;
		Pool.GetComponent<UIEventListener>(chipsBtn).onClick -= _OnClickChipsBtn;
		Pool.GetComponent<UIEventListener>(consumableBtn).onClick -= _OnClickConsumableBtn;
		Pool.GetComponent<UIEventListener>(equipmentBtn).onClick -= _OnClickEquipmentBtn;
		Pool.GetComponent<UIEventListener>(btnClose).onClick -= _OnClickCloseBtn;
	}

	#endregion
}
