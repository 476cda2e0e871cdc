/*
 * Extends Layout_BattleChapterPanel with team-battle fields: count, reward-time and finish labels,
 * ranking and spoils buttons, and content and detail roots.
 */
using UnityEngine;

public class Layout_TeamBattleChapterPanel : Layout_BattleChapterPanel
{
    public UILabel txtTimesCount; //次数显示

    public UILabel txtExtRewardTime; ////额外奖励时间
	

    public UIButton btnRanking; //排行榜按钮

    public UIButton btnSpoils; //战利品按钮


    public GameObject goContent; //整体的页面

    public GameObject detail; //详情

    public UILabel txtFinish; //显示活动时间是否过
}
