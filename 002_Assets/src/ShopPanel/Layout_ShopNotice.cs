using UnityEngine;

/// <summary>
/// Notice panel holding just one label, m_LabNotice.
/// </summary>
public class Layout_ShopNotice : Layout_Panel {

	/// <summary>
	/// 显示更新的标签
	/// </summary>
    public UILabel m_LabNotice;
	
}
