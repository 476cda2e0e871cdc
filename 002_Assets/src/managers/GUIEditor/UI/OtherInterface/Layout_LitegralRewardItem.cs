/*
 * Reward item layout with a reward object and name and number labels.
 */
using UnityEngine;

public class Layout_LitegralRewardItem : MonoBehaviour {

    public GameObject reward;
    public UILabel txtName;
    public UILabel txtNum;
}
