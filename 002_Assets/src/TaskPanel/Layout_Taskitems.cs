using UnityEngine;

/// <summary>
/// One task row. btn is a UILabel, while btnRead is the UIButton.
/// </summary>
public class Layout_Taskitems : MonoBehaviour
{
    public UILabel timerLabel;      //任务倒计时显示

    public UISprite bg;             //任务背景

    public UILabel achName;         //任务名称

    public UILabel content;         //任务内容描述

    public UILabel surplusSum;      //任务剩余数目

    public UILabel state;           //状态

    public GameObject exp;		//任务经验	//显示成长经验、图标

    public UILabel labelExpNum;	//成长经验

    public UILabel labelReadBtn;	//领取经验按钮

    public UILabel btn;             //动态生成button上Label的值

    public UIButton btnRead;        //领取

    public UISprite imgItem;        //成就图片
}
