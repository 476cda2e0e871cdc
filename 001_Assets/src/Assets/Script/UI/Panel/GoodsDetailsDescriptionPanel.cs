/*
 * Shows, inside a scroll view, the ids that ItemManager lists as forge targets for the current
 * goods entity, each drawn as a GoodsItem cell. Assigning goodsEntity on the panel drives the
 * whole refresh: it resets the scroll position, fetches the id list, sizes the item's icon sprite
 * to fit, and passes the list to GoodsDetailsDescriptionItem.UpdateContent with type 1. The
 * close-button handler is attached in _Init and detached in _Dispose, so the two must stay paired.
 */
using System;
using PureMVC.Patterns;
using System.Collections.Generic;
using UnityEngine;
using Basic.Managers;

public class GoodsDetailsDescriptionItem : MonoBehaviour
{
	private Layout_GoodsDetailsDescriptionItem _mLayout;

	private Layout_GoodsDetailsDescriptionItem _layout
	{
		get
		{
			if (_mLayout == null)
			{
				_mLayout = GetComponent<Layout_GoodsDetailsDescriptionItem>();
			}
			return _mLayout;
		}
	}

	public UISprite iconSprite { get { return _layout.iconSprite; } }
	public UILabel nameLabel { get { return _layout.nameLabel; } }
	public PhalanxBox ph { get { return _layout.ph; } }
	public UILabel labelEmpty { get { return _layout.labelEmpty; } }

	/// <summary>
	/// Resizes the grid to one column of eq.Count cells, then fills cell i from eq[i]. Type 1 looks
	/// up a goods entity by id; any other type looks up a book turn and adds a localized elite tag
	/// for elite turns. An empty list leaves zero cells and shows labelEmpty instead.
	/// </summary>
	public void UpdateContent (List<int> eq, int type)
	{
		ph.Reset (eq.Count, 1, eq.Count);
		// Hidden first, so an earlier empty state does not stay visible once the list has entries.
		labelEmpty.gameObject.SetActive (false);
		if (eq.Count > 0) {
			for (int i = 0; i < eq.Count; i++) {
				if (type == 1) {
					int equipid = eq [i];
					GoodsEntity goods = ItemManager.instance.GetGoodsEntity (equipid);
					Pool.GetComponent<GoodsItem> (ph.items [i]).UpdateContent (goods.icon.ToString (), goods.goods_name, goods.quality, type);
				} else {
					if (eq.Count > 0) {
						Config.BookTurn bt = BookManager.instance.GetBookTurn (eq [i]);
						string elite = bt.type == DotaType.Elite ? "(" + OTManager.Get ("Hero_elite") + ")" : string.Empty;
						Pool.GetComponent<GoodsItem> (ph.items [i]).UpdateContent (1001.ToString (), bt.turn.sname + elite, 1, type);
					} else {
						labelEmpty.gameObject.SetActive (true);
					}
				}
			}
		} else {
			labelEmpty.gameObject.SetActive (true);
		}
	}
}

public class GoodsDetailsDescriptionPanel : Panel
{
	private Layout_GoodsDetailsDescriptionPanel _mLayout;
	private GoodsDetailsDescriptionItem _detailItem;

	private Layout_GoodsDetailsDescriptionPanel _layout
	{
		get
		{
			if (_mLayout == null)
			{
				_mLayout = GetComponent<Layout_GoodsDetailsDescriptionPanel>();
			}
			return _mLayout;
		}
	}
	public UIButton closeBtn { get { return  _layout.closeBtn; } }
	/// <summary>
	/// The component is resolved on first access and cached, so every later access returns the same
	/// instance.
	/// </summary>
	public GoodsDetailsDescriptionItem	detailItem { get { return _detailItem == null ? _detailItem = Pool.GetComponent<GoodsDetailsDescriptionItem>(_layout.detailItem) : _detailItem; } }
	public UIScrollView scrollView { get { return _layout.scrollView; } }

	private GoodsEntity _goodsEntity;

	public GoodsEntity goodsEntity {
		get { return _goodsEntity; }
		// Assigning triggers a full refresh right away, so the value must be non-null because its
		// id is read.
		set {
			_goodsEntity = value;
			_UpdateContent ();
		}
	}

	protected override void _Init ()
	{
		base._Init ();
		_AddButtonsEvents ();
	}

	protected override void _Dispose ()
	{
		base._Dispose ();
		_RemoveButtonsEvents ();
	}

	private void _UpdateContent ()
	{
		scrollView.ResetPosition ();
		List<int> canForgeList = ItemManager.instance.GetCanForingEquipIds (goodsEntity.id);
		int equCount = canForgeList.Count;

		//可合成
		detailItem.nameLabel.text = OTManager.Get ("goods_can_forge");
		int n = equCount;
		// The height grows with the row count. With a spacing of -90 and three ids it is 90*3+20 =
		// 290. With no ids it is labelEmpty's height plus 25.
		detailItem.iconSprite.height = n == 0 ? detailItem.labelEmpty.height + 25 : ((int)Mathf.Abs (detailItem.ph.m_Spacing.y) * n + 20);
		detailItem.UpdateContent (canForgeList, 1);
		detailItem.gameObject.SetActive (true);
	}

	private void _OnClickCloseBtn (GameObject go)
	{
		Audio.PlayClickReturn ();
		ToClosePanel ();
	}

	private void _AddButtonsEvents ()
	{
		Pool.GetComponent<UIEventListener> (closeBtn).onClick += _OnClickCloseBtn;
	}

	private void _RemoveButtonsEvents ()
	{
		Pool.GetComponent<UIEventListener> (closeBtn).onClick -= _OnClickCloseBtn;
	}
}
