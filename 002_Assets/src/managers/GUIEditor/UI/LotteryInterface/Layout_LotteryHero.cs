/*
 * Lottery hero layout that pairs a head sprite with a border sprite.
 */
using UnityEngine;

public class Layout_LotteryHero : MonoBehaviour {
    public UISprite spriteHead;
    public UISprite spriteBorder;
}
