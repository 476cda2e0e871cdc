/*
 * Hero list item layout with a Phalanx, sprites, labels, a slider object and two colors set in the
 * Inspector.
 */
using UnityEngine;
using System.Collections.Generic;

public class Layout_GetHeroItem : MonoBehaviour {

    public Phalanx ph;
    public UISprite herokind;
    public UILabel name;
    public UISprite bg;
    public UISprite imgItem;
    public UISprite selecticon;
    public UILabel level;
    public UISprite isCan;

    /// <summary>
    /// equip, icons and iconAdds are sized separately in the Inspector, and nothing here keeps
    /// their lengths equal.
    /// </summary>
    public List<GameObject> equip;
    public List<UISprite> icons;
    public List<UISprite> iconAdds;

    public UILabel txtGradeLevel;
   
    public GameObject slider;
    public Color colorYellow;
    public Color colorGreen;
}
