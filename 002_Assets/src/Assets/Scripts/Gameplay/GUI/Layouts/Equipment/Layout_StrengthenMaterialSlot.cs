/*
 * Holds lack and enough colour strings, a need-count label, a target position and object, an alpha
 * value and three sprites.
 */
using UnityEngine;

public class Layout_StrengthenMaterialSlot : MonoBehaviour
{
    //不足
    public string lackColor;
    //充足
    public string enoughColor;

    public UILabel needNumLabel;

    public Vector3 vec3To;
    public GameObject goTo;
    public float facadeAlpha;

    public UISprite imgIcon;

    public UISprite imgPart;

    public UISprite imgBG;
}
