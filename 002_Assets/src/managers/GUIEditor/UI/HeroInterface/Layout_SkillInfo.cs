/*
 * Skill row layout with labels, sprites, an add button and a parent Transform.
 */
using UnityEngine;

public class Layout_SkillInfo : MonoBehaviour {

    public UILabel name;
    public UISprite imgItem;
    public UIButton add;
    public UILabel txtGold;
    public UILabel skilllevel;
    public UISprite imgGold;
    public UISprite bgbtn;
    public Transform parent;
	
}
