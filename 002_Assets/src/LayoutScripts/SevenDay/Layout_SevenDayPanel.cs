/*
 * Seven-day event panel references: several lists of activity and day buttons with their labels
 * and sprites, labels for the remaining and finish time, and an AsynPhalanx list inside a scroll
 * view. Every list gets its size from the inspector, and the class holds no logic.
 */
using UnityEngine;
using System.Collections.Generic;

public class Layout_SevenDayPanel : Layout_Panel
{
    public UIButton btnClose; //关闭按钮

    public List<UIButton> btnActivityNList; //活动按钮

    public List<UIButton> btnDayList;       //天数按钮

    public List<UILabel> txtAcvityNameList; //显示活动名字

    public List<UISprite> imgActivityNList; //按钮的图片

    public List<UISprite> activityShow; //显示第几条活动

    public List<UISprite> dayShow; //显示第几天

    public List<UISprite> imgSelectList;    //被选中的按钮图片
    //---------------------------------------------------------------------
    public UILabel txtEndTime;              //还有几天活动结束

    public UILabel txtFinishTime;//(几月几日几分 - 几日几分活动结束)

    public AsynPhalanx phalanx;             //方阵     

    public UIScrollView scrollView;         //scrollview

}
