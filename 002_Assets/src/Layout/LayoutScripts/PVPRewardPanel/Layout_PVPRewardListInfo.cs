/*
 * One reward entry: an icon sprite and its count label.
 */
using UnityEngine;

public class Layout_PVPRewardListInfo : MonoBehaviour
{
    public UISprite pngReward;
    public UILabel txtReawrdcount;
}
