/*
 * Defense hero layout whose stars are a GameObject list, where Layout_PVPHeroItem uses a Phalanx.
 */
using UnityEngine;
using System.Collections.Generic;

public class Layout_PVPMyDefenseHero : MonoBehaviour {
    public UISprite pngHeroIcon;
    public List<GameObject> goStar;
    public UILabel txtHeroLevel;
    public UISprite pngHeroGrade;
    public UILabel txtGradeLevel;
}
