/*
 * Lists the dungeon turns where a goods item can be obtained and lets the player jump to one of
 * them. GoodsFromPanel.UpdateContent(id) stores the id and the player's stack, fills the header
 * with name, owned count and icon, and resets a one-column Phalanx to one GoodsFromItem per entry
 * of the entity's dungeon list. When that list is empty, the placeholder label is shown instead.
 * Each GoodsFromItem.UpdateItem resolves its book turn, writes the chapter, difficulty and
 * remaining-attempt text, and records in isOk whether the turn is reachable. A click on the item's
 * background calls Goto, which checks isOk and the chapter level limit before sending the
 * navigation notifications.
 */
using System;
using Config;
using Basic;
using System.Collections.Generic;
using UnityEngine;
using Basic.Managers;
using PureMVC.Patterns;

public class GoodsFromItem : MonoBehaviour
{
	private Layout_GoodsFromItem _mLayout;

	private Layout_GoodsFromItem _layout {
		get {
			if (_mLayout == null) {
				_mLayout = GetComponent<Layout_GoodsFromItem>();
			}
			return _mLayout;
		}
	}

	public UILabel desc { get { return _layout.desc; } }
	public UISprite imgItem { get { return _layout.imgItem; } }
	public UILabel name { get { return _layout.name; } }
	public UILabel sum { get { return _layout.sum; } }
	public UISprite bg {
		get {
			return _layout.bg;
		}
	}

	/// <summary>
	/// The turn resolved by the most recent UpdateItem. Goto reads it only when isOk is true.
	/// </summary>
	BookTurn bt;

	string _levelNotOpen;
	string _notOpen;
	string _normal;
	string _elite;

	/// <summary>
	/// Set to true only when the last resolved turn's unlock checks passed and the player level met
	/// the chapter limit. When it is false, Goto shows the not-open hint instead of navigating.
	/// </summary>
	bool isOk;

	void Awake ()
	{
		_levelNotOpen = OTManager.Get("Hero_level_not_open");
		_notOpen = OTManager.Get("Hero_not_open");
		_normal = OTManager.Get("Hero_normal");
		_elite = OTManager.Get("Hero_elite");
		// Subscribed once per instance here and removed in OnDestroy, so refilling the cell with
		// UpdateItem never stacks handlers.
		Pool.GetComponent<UIEventListener>(bg).onClick += _OnBtnGotobornClick;	
	}

	void OnDestroy ()
	{
		Pool.GetComponent<UIEventListener>(bg).onClick -= _OnBtnGotobornClick;	
	}

	public void Goto()
	{		

		if (isOk) {
			// The level is checked again at click time, because it can change after UpdateItem
			// ran.
			if (PlayerManager.me.playerLevel < bt.chapter.chapter.levelLimit) {
				Hint.Show (OTManager.Get ("copy_open_limit", new string[]{ bt.chapter.chapter.levelLimit.ToString () }));
			} else {
				BookModule.EnterIn (true);
				Facade.Instance.SendNotification ("GOTO_TURN_CONTENT", new object[]{ bt.id, null });
				Facade.Instance.SendNotification ("HIDE_TOP_RIGHT");
				Audio.PlayClickOk ();
			}
		} else {
			Hint.Show (_levelNotOpen);
		}		
	}

	private void _OnBtnGotobornClick (GameObject go)
	{
		Goto ();
	}

	public void UpdateItem (int p)
	{
		_levelNotOpen = OTManager.Get("Hero_level_not_open");
		_notOpen = OTManager.Get("Hero_not_open");
		_normal = OTManager.Get("Hero_normal");
		_elite = OTManager.Get("Hero_elite");
		bt = BookManager.instance.GetBookTurn(p);
		if (bt != null) {
			// The chapter number is the chapter id modulo 100, so chapter id 1203 displays as 3.
			// It is paired with the normal or elite label.
			desc.text = OTManager.Get ("Hero_goods_des", new string[]{ (bt.chapter.id % 100).ToString ().ToString (), (bt.type == DotaType.Normal ? _normal : _elite) });
			name.text = bt.turn.sname;
			if (bt.type == DotaType.Elite) {
				// Elite turns also require the related normal chapter to be passed, on top of the
				// checks used for normal turns.
				if (BookManager.instance.IsPreChapterPassed (bt.chapter) && BookManager.instance.IsPreTurnPassed (bt) && BookManager.instance.IsRelatedNormalChapterPassed (bt.chapter) && BookManager.instance.IsTurnPassed (bt)&&PlayerManager.me.playerLevel>=bt.chapter.chapter.levelLimit) {
					NetProtocol.Turn_data tData = BookManager.instance.GetTurnData (bt);
					// Remaining attempts are maxTimes minus today's wipes, capped at maxTimes.
					// With maxTimes 3 and one wipe this gives 2, and with no turn data it is the
					// full 3. A result of zero or below falls to the other text key, which shows
					// 0.
					int count = tData != null ? Mathf.Min (bt.turn.maxTimes - tData.wipe_times_today, bt.turn.maxTimes) : bt.turn.maxTimes;
					if (count > 0) {
						sum.text = OTManager.Get ("has_item_count_des_common", new string[]{ count.ToString (), bt.turn.maxTimes.ToString () });
					} else {
						sum.text = OTManager.Get ("has_item_count_des", new string[]{ "0", bt.turn.maxTimes.ToString () });
					}
					isOk = true;
				} else {
					sum.text = _notOpen;
					isOk = false;
				}
			} else {
				if (BookManager.instance.IsPreChapterPassed (bt.chapter) && BookManager.instance.IsPreTurnPassed (bt) && BookManager.instance.IsTurnPassed (bt) && PlayerManager.me.playerLevel >= bt.chapter.chapter.levelLimit) {
					// Normal turns show no attempt count once unlocked.
					sum.text = string.Empty;
					isOk = true;
				} else {
					sum.text = _notOpen;	

					isOk = false;
				}
			}
		}

	}
}

public class GoodsFromPanel : Panel
{
	private Layout_GoodsFromPanel _mLayout;

	private Layout_GoodsFromPanel _layout {
		get {
			if (_mLayout == null) {
				_mLayout = GetComponent<Layout_GoodsFromPanel>();
			}
			return _mLayout;
		}
	}

	public Phalanx phalanx { get { return _layout.phalanx; } }
	public UIButton btnClose { get { return _layout.btnClose; } }
	public UILabel goodsNameLabel { get { return _layout.goodsNameLabel; } }
	public UILabel goodsNumLabel { get { return _layout.goodsNumLabel; } }
	public UISprite goodsIconSprite { get { return _layout.goodsIconSprite; } }
	public UISprite goodsBorderSprite { get { return _layout.goodsBorderSprite; } }
	public UISprite stoneIcon { get { return _layout.stoneIcon; } }
	public UILabel show { get { return _layout.show; } }

	private ItemGoods _selectedGoods;

	private int _goodsId;

	void OnEnable ()
	{
		base.OnEnable ();
		// A zero id means no goods has been set since the last _Dispose, so the panel is not
		// redrawn.
		if (_goodsId != 0) {
			UpdateContent (_goodsId);
		}
	}

	protected override void _Init ()
	{
		show.gameObject.SetActive (false);
		Pool.GetComponent<UIEventListener> (btnClose).onClick += _OnBtnCloseClick;
	}

	protected override void _Dispose ()
	{
		// Cleared so that a later OnEnable does not redraw goods from the previous opening.
		_goodsId = 0;
		Pool.GetComponent<UIEventListener> (btnClose).onClick -= _OnBtnCloseClick;
	}

	private void _OnBtnCloseClick (GameObject go)
	{
		Facade.Instance.SendNotification ("HIDE_HERO_SOULSTONE_SOURCE");
	}

	public void UpdateContent (int goodsId)
	{
		_goodsId = goodsId;
		_selectedGoods = ItemManager.instance.GetGoods (goodsId, 0);
		UpdateContent ();
	}

	public void UpdateContent ()
	{
		show.gameObject.SetActive (false);
		// A missing stack is treated as owning none and shown as 0.
		ushort num = _selectedGoods == null ? (ushort)0 : _selectedGoods.num;
		goodsNameLabel.text = ItemManager.instance.GetGoodsEntity (_goodsId).goods_name;
		goodsNumLabel.text = OTManager.Get ("have_item_count",  num.ToString ());
		GoodsEntity entity = ItemManager.instance.GetGoodsEntity (_goodsId);
		UIUtil.SetItemSprite (goodsIconSprite, goodsBorderSprite, stoneIcon, entity, false);
		List<int> dungeonIds = new List<int>(ItemManager.instance.GetGoodsEntity (_goodsId).dungeon);
		if (dungeonIds.Count > 0) {
			// One column with one cell per dungeon id, so items[i] lines up with dungeonIds[i] in
			// the loop below.
			phalanx.Reset (dungeonIds.Count, 1, dungeonIds.Count);
			for (int i = 0; i < phalanx.items.Count; i++) {
				Pool.GetComponent<GoodsFromItem> (phalanx.items [i]).UpdateItem (dungeonIds [i]);
			}
		} else {
			show.gameObject.SetActive (true);
		}
	}

}
