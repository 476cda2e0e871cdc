/*
 * Reward panel layout whose close control is a UIImageButton, while OK and replay are UIButtons.
 */
using UnityEngine;

public class Layout_PVPFightRewardPanel : Layout_Panel
{

    public UIButton btnOK;
    public UIButton btnReplay;
    public UIImageButton btnClose;

    public UILabel txtGold;
    public UILabel txtRound;

    public AudioSource audio;
}
