/*
 * A lottery tab entry that tints its icon white when chosen and gray otherwise. The icon comes
 * from Layout_SmallTabItem on the same object.
 */
using UnityEngine;

/// <summary>
/// 抽奖界面Tab基础类
/// </summary>		
public class SmallTabItem : MonoBehaviour {
    private Layout_SmallTabItem _mLayout;
    private Layout_SmallTabItem _layout
    {
        get 
        {

            // The layout component is looked up once and then cached.
            if(_mLayout == null)
            {

                _mLayout = GetComponent<Layout_SmallTabItem>();
            }
            return _mLayout;
        }
    }
    #region 布局代码
    /// <summary>
    /// Tab组件的图标
    /// </summary>
    public UISprite m_SpIcon 
    {
        get{
            return _layout.m_SpIcon;
        }
    }
    #endregion
    #region 逻辑代码
    /// <summary>
    /// 设置是否高亮
    /// </summary>
    /// <param name="IsChoose">If set to <c>true</c> is choose.</param>
    public void SetColor(bool IsChoose)
    {
        // Only the sprite colour changes; the icon itself stays the same.
        if(IsChoose)
        {
            m_SpIcon.color = Color.white;
        }
        else
        {
            m_SpIcon.color = Color.gray;
        }
    }
    #endregion
}
