/*
 * Shows one goods icon and, while it is pressed, a pooled info tip for those goods. Press fetches
 * the tip panel when none is held, fills it and disables the tip's first child BoxCollider.
 * Release recycles the panel and re-enables that collider. UpdateActivityItem supplies the goods;
 * without them the panel is not fetched or filled.
 */
using UnityEngine;
using Config;

/// <summary>
/// 背包物品控制器
/// </summary>
public class ActivityItem : MonoBehaviour
{
	private Layout_ActivityItem _mLayout;
	private Layout_ActivityItem _layout
	{
		get
		{
			if(_mLayout == null)
			{
				_mLayout = GetComponent<Layout_ActivityItem>();
			}
			return _mLayout;
		}
	}

	///<summary>
	///装备图标
	///</summary>
	public UISprite pngIcon { get { return _layout.pngIcon; } } 
	///<summary>
	///装备星级背景
	///</summary>
	public UISprite pngGrade { get { return _layout.pngGrade; } } 
	///<summary>
	///装备物品专属图标
	///</summary>
	public UISprite pngPart { get { return _layout.pngPart; } } 

	private GameObject _panel;
	private BoxCollider _collider;
	private GoodsEntity itemInfo;
	/// <summary>
	/// Subscribes on each enable.
	/// </summary>
	void OnEnable()
	{
		Pool.GetComponent<UIEventListener>(pngIcon).onPress += _OnItemPress;
	}
	void OnDestory()
	{
		Pool.GetComponent<UIEventListener>(pngIcon).onPress -= _OnItemPress;
	}

	public void UpdateActivityItem(GoodsEntity goodsEntity)
	{
		itemInfo = goodsEntity;
		UIUtil.SetItemSprite(pngIcon, pngGrade, pngPart, goodsEntity);
	}

	private void _OnItemPress(GameObject go, bool state)
	{
		Log.Debug(" ====== item hover state =====>> " + state);
		if (state)
		{
			if (itemInfo != null)
			{
				if (null == _panel)
				{
					_panel = Pool.GetUI("GUI_WipeRewardItemInfoPanel");
				}
				_panel.GetComponent<WipeRewardInfo>().UpdateWipeRewardInfo(itemInfo);
			}

			// The collider is held so that _CloseTipsPanel can re-enable it on release.
			_collider = _panel.GetComponentInChildren<BoxCollider>();
			if (null != _collider)
			{
				_collider.enabled = false;
			}
		}
		else
		{
			_CloseTipsPanel();
		}
	}

	/// <summary>
	/// Clears both references, so the next press fetches a fresh panel from the pool.
	/// </summary>
	private void _CloseTipsPanel()
	{
		if (null != _panel)
		{
			Pool.Recycle(_panel);
			_panel = null;
		}
		
		if (null != _collider)
		{
			_collider.enabled = true;
			_collider = null;
		}
	}
}
