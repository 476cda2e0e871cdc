/*
 * Hero item layout with a star Phalanx and a starWidth int set in the Inspector.
 */
using UnityEngine;

public class Layout_PVPHeroItem : MonoBehaviour
{
    public UISprite pngHeroIcon;
    public Phalanx goStar;
    public UILabel txtHeroLevel;
    public UISprite pngHeroGrade;
    public UILabel txtGradeLevel;

    public int starWidth;
}
