/*
 * Damage ranking row: rank, level, name and damage labels, a head icon and frame, two level image
 * objects, and a damage slider.
 */
using UnityEngine;

public class Layout_DamageRankingItem : MonoBehaviour {

    public UILabel txtRankingNum;        //排名

    public UISprite headIcon;            //头部头像

    public UISprite headFrame;           //头部边框

    public UILabel txtPlayerLevel;       //玩家等级

    public GameObject levelImg1;          //等级图片

    public GameObject levelImg2;          //等级图片

    public UILabel txtPlayerName;        //玩家名字

    public UILabel txtDamageNum;         //伤害数值

    public UISlider sliderDamage;        //伤害滑条
}
