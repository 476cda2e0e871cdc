/*
 * Only serialized scene references: five UILabels and one GameObject for the PhyStrength hint. The
 * class has no methods, so it sets nothing itself.
 */
using UnityEngine;

public class Layout_PhyStrengthHintControl : MonoBehaviour
{
    public UILabel m_labNowTime;
    public UILabel m_labNextStrengthTime;
    public UILabel m_labAllStrengthTime;
    public UILabel m_labBuyStrengthNum;
    public GameObject m_ObjShowTime;
    public UILabel m_labFullStrength;
}
