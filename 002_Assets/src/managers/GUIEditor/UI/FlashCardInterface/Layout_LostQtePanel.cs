/*
 * QTE panel layout in which _qteItemList holds Layout_LostQteItem components. It also holds
 * labels, buttons, a drag object, a UICenterOnChild, and spacing and offset-scale floats.
 */
using UnityEngine;
using System.Collections.Generic;

public class Layout_LostQtePanel : MonoBehaviour {
    public UILabel _qteDesc;
    public UILabel _qteName;
    public UIButton btnRule;
    public UIButton btnHelp;
    public UILabel txtRule;
    public UILabel txtLocked;
    public GameObject objDrag;
    public UICenterOnChild m_UICenterOnChild;
    public List<Layout_LostQteItem> _qteItemList;
    public float m_fItemSpacing;
    public float m_fOffsetScale;
}
