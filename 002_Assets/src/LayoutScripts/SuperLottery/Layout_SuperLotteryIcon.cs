/*
 * One lottery icon: an icon sprite and a frame sprite.
 */
using UnityEngine;

public class Layout_SuperLotteryIcon : MonoBehaviour {

    public UISprite imgIcon;
    public UISprite imgFrame;
}
