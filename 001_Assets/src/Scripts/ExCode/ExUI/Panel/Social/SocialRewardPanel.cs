/*
 * Fills the invite reward tab every time it is enabled: it resets the help text list to the reward
 * help text, then lays out the social-type tasks from TaskManager in a three-column grid of
 * SocialRewardItem rows.
 */
using UnityEngine;

using PureMVC.Interfaces;
using PureMVC.Patterns;

using Basic.Managers;

using NetProtocol;

public class SocialRewardPanel : MonoBehaviour
{
    UITextList _rewardHelpTextList;

    AsynPhalanx _asynPhalanx;

	void Awake () 
    {
        if (null == _rewardHelpTextList)    
        {
            _rewardHelpTextList = UIUtil.GetChildByName<UITextList>(gameObject, "rewardHelpTextList", true);
        }

        if (null == _asynPhalanx)
        {
            _asynPhalanx = UIUtil.GetChildByName<AsynPhalanx>(gameObject, "InvitePhalanx", true);
        }
	}

    void OnEnable()
    {
        UpdateContent();
    }

    public void UpdateContent()
    {
        _rewardHelpTextList.Clear();
        _rewardHelpTextList.scrollValue = 0;
        
        // 人数邀请填充  需要在这里先 加载邀请规则内容
        _rewardHelpTextList.Add(OTManager.Get("social_reward_help"));
        
        // 奖励项目的渲染
        Tasklist[] rewardList = TaskManager.instance.GetTaskEntityByType((byte)TaskType.Social);
        if (rewardList == null)
        {
            // On null, the help text is shown but the grid keeps whatever it last held.
            Log.Error( " ======== get rewardList is null !!!!");
            return;
        }

        Log.Debug("================== rewardList count : " + rewardList.Length);

        // Row count is the ceiling of count / 3: 7 tasks give (7+2)/3 = 3 rows of 3 columns.
        _asynPhalanx.Build<SocialRewardItem, Tasklist>((rewardList.Length + 2) / 3, 3, rewardList);
    }

}
