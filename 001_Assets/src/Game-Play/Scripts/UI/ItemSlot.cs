using UnityEngine;

/// <summary>
/// Icon, frame and part sprites are read from this layout, so it must be on the same object.
/// </summary>
[RequireComponent(typeof(Layout_ItemSlot))]
/// <summary>
/// 栅格格子
/// </summary>
public abstract class ItemSlot : MonoBehaviour {

    private Layout_ItemSlot _mLayout;
	
    /// <summary>
    /// 显示的物品
    /// </summary>
    public abstract ItemGoods observedItem { get; }

	/// <summary>
	/// 替换物品
	/// </summary>
	/// <param name="item">显示的物品</param>
	public abstract void Replace(ItemGoods item);

	/// <summary>
	/// This class only stores the mark. Any meaning it has comes from callers.
	/// </summary>
	private short _mark;
	
	/// <summary>
	/// Looked up once and cached.
	/// </summary>
	private Layout_ItemSlot _layout
	{
		get
		{
			if (_mLayout == null)
			{
				_mLayout = GetComponent<Layout_ItemSlot>();
			}

			return _mLayout;
		}
	}

	/// <summary>
	/// 物品图标
	/// </summary>
    public UISprite imgIcon
    {
        get { return _layout.imgIcon; }
    }

    /// <summary>
    /// 碎片激活图标
    /// </summary>
    public UISprite imgPart
    {
        get { return _layout.imgPart; }
    }

    /// <summary>
    /// 物品框
    /// </summary>
    public UISprite imgBG
    {
        get { return _layout.imgBG; }
    }

    /// <summary>
    /// 标记
    /// </summary>
	public short mark
	{
		get { return _mark; }
		set { _mark = value; }
	}
}
