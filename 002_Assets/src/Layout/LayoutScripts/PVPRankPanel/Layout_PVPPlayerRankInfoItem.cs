/*
 * One rank list row with labels and sprites, plus three inspector colors named for the first,
 * second and third places.
 */
using UnityEngine;

public class Layout_PVPPlayerRankInfoItem : MonoBehaviour
{
    public Color FIRSTCOLOR;
    public Color SECONDCOLOR;
    public Color THIRDCOLOR;
    public UILabel txtRank;
    public UILabel txtNickName;
    public UILabel txtLevel;
    public UISprite imgPlayerIcon;
    public UISprite spRank;
    public UISprite spBg;
}
