/*
 * Activity details layout with five section roots, each matched by a label or by the rewards
 * PhalanxBox. It also has a name label, a blankHeight int and a shop button object.
 */
using UnityEngine;

public class Layout_NewActivityDetails : MonoBehaviour
{
    public GameObject goActivityDesc;
    public GameObject goActivityContent;
    public GameObject goActivityDate;
    public GameObject goActivityProgress;
    public GameObject goRewards;

    public UILabel activityName;
    public UILabel activityDesc;
    public UILabel activityDate;
    public UILabel activityContentDesc;
    public UILabel activityProgressDesc;
    public PhalanxBox rewards;

    public int blankHeight;


    public GameObject _goToShopBtn;
}
