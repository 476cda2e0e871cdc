/*
 * Holds one hero entry's widgets: icon, list of star objects, level and grade labels, grade and
 * blood sprites, a dead-marker object and the blood bar parent; no methods.
 */
using UnityEngine;
using System.Collections.Generic;

public class Layout_ExpeditionHeroItem : MonoBehaviour {

    public UISprite pngHeroIcon;             //英雄头像图片
    public List<GameObject> goStar;          //英雄星级
    public UILabel txtHeroLevel;             //英雄等级
    public UISprite pngHeroGrade;            //英雄阶级
    public UISprite pngBlood;                //英雄血量图片
    public GameObject goIsDead;              //英雄死亡是否死亡显示（0表示没有死亡，1表示已经死亡）
    public GameObject goBloodParent;         //图片父级关联
    public UILabel txtGradeLevel;            //玩家等级
}
