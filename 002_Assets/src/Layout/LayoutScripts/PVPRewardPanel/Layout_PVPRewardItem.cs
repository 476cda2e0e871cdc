/*
 * Reward entry with two info labels, one phalanx and a phalanx array.
 */
using UnityEngine;

public class Layout_PVPRewardItem : MonoBehaviour
{
    public UILabel txtPVPRewardInfo1;
    public UILabel txtPVPRewardInfo2; //留着备用
    public Phalanx myRewardList;
    public Phalanx[] AllRewardList;
}
