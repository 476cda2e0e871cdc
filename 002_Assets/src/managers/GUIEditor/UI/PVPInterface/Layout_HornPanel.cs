/*
 * Text layout with Speed, and minSpeed and maxSpeed defaulting to 1 and 4. Inspector values
 * override these defaults.
 */
using UnityEngine;

public class Layout_HornPanel : MonoBehaviour {
    public float Speed;
    public float minSpeed = 1;
    public float maxSpeed = 4;

    public UILabel Labtxt;
    public UIPanel drog;
    public UISprite bg;
    public UILabel barrageTxt;


}
