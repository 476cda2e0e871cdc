/*
 * Renders one reward tier in the detail pane: its description, the grid of items, and either a
 * claim button or a claimed mark. UpdateContent takes the tier by index from the config's rewards
 * array. It decides visibility and whether the button is enabled from the running activity's
 * progress and picked list. The click handler sends CLAIM_REWARDS with the activity id and the
 * tier's progress value, asking for confirmation first when ifShowTips is non-zero.
 */
using Basic.Managers;
using PureMVC.Patterns;
using PureMVC.Interfaces;
using UnityEngine;

public class NewActivityReward : MonoBehaviour
{
	const int MAX_COLUMNS_NUM = 5;
	private Layout_NewActivityReward _mLayout;
	private UILabel _labelClaim;
	private bool _isClaimed;
	private Activity _activity;
	private int _progress;

	private Layout_NewActivityReward _layout{ get{ if(_mLayout == null){ _mLayout = GetComponent<Layout_NewActivityReward>(); } return _mLayout; } }
	
	// 领取按钮
	public UIButton claimBtn { get { return _layout.claimBtn; } }
	// 已领取标识
	public UISprite claimedFlag { get { return _layout.claimedFlag; } }
	// 描述标签
	public UILabel descLabel { get { return _layout.descLabel; } }
	//物品列表
	public PhalanxBox rewards { get { return _layout.rewards; } }

	public UILabel labelClaim
	{
		get
		{
			if(null == _labelClaim)
			{
				_labelClaim = UIUtil.GetChildByName<UILabel>(gameObject, "claimLabel", true);
			}
			return _labelClaim;
		}
		private set{ _labelClaim = value; }
	}

	// 当前活动所有可领取的奖励是否全部被领取
	public bool isClaimed { 
		get{ return _isClaimed; }
		private set{ _isClaimed = value; }
	}

	// 当前关联的活动entity
	public Activity activity {
		get{ return _activity; }
		private set{ _activity = value; }
	}

	// 当前item关联的产品的数值
	public int progress{
		get{ return _progress; }
		private set{ _progress = value; }
	}

	// Use this for initialization
	void Start () {
		Pool.GetComponent<UIEventListener>(claimBtn).onClick += _OnClickClaimBtn;
	}
	
	void OnDestroy () {
		Pool.GetComponent<UIEventListener>(claimBtn).onClick -= _OnClickClaimBtn;
	}

	/// <summary>
	/// Inside this method the parameter named activity, the running GoingActivity, hides the
	/// property of the same name. this.activity holds the config entity that the click handler
	/// later reads.
	/// </summary>
	public void UpdateContent(NewActivityManager.GoingActivity activity, Activity entity, int idx)
	{
		// 本地缓存
		this.activity = entity;
		progress = entity.rewards[idx].progress;

		if(entity.ifShowTips == 0)
		{
			labelClaim.text = OTManager.Get("new_activity_claim");
		}
		else
			labelClaim.text = OTManager.Get("new_activity_purchase");
		// 配表, 一个reward数据
		NewActivityRewardSpec thisRewards = entity.rewards[idx];
		// desc
		descLabel.text = string.Format(entity.rewardsDesc, Mathf.Abs(thisRewards.progress));
		// claim
		// isReceived
		if(activity.pickedRewards.Exists((int e)=> e == thisRewards.progress))
		{
			claimBtn.gameObject.SetActive(false);
			claimedFlag.gameObject.SetActive(true);

		}
		else
		{
			claimBtn.gameObject.SetActive(true);
			claimedFlag.gameObject.SetActive(false);
		}

		// The button is enabled only when progress is non-zero and reaches the threshold. A
		// threshold of 50 with progress 60 enables it, and progress 0 never does.
		if(activity.progress != 0 && activity.progress >= progress)
		{
			UIUtil.SetButtonColor(claimBtn, Color.white);
			claimBtn.isEnabled = true;
		}
		else
		{
			UIUtil.SetButtonColor(claimBtn, UIUtil.GrayColor);
			claimBtn.isEnabled = false;
		}
		
		// For reward types other than 1, 4 and 6, both the button and the claimed mark are hidden,
		// which overrides the choices made above.
		if(entity.rewardsType != 1
		   && entity.rewardsType != 4
		   && entity.rewardsType != 6)
		{
			claimBtn.gameObject.SetActive(false);
			claimedFlag.gameObject.SetActive(false);
		}
		// rewards
		rewards.Reset(Mathf.CeilToInt((float)thisRewards.items.Length / MAX_COLUMNS_NUM), MAX_COLUMNS_NUM, thisRewards.items.Length);
		for(int a = 0; a < rewards.items.Count; a ++)
		{
			Pool.GetComponent<NewActivityRewardItem>(rewards.items[a]).UpdateContent(thisRewards.items[a]);
		}
	}

	void _OnClickClaimBtn(GameObject go)
	{
		// ifShowTips 0 claims at once. Any other value opens an Alert and claims only from its OK
		// callback.
		if (activity.ifShowTips == 0)
		{
			Facade.Instance.SendNotification("CLAIM_REWARDS", new int[]{activity.activityId, progress});
		}
		else
		{	
			Alert alert = Pool.GetUI<Alert>("GUI_Alert",true);
			alert.isClickOKToClose = true;
			alert.SetAlertInfo(OTManager.Get("activity_confirm_to_buy_content"),()=>
			                   {
				Facade.Instance.SendNotification("CLAIM_REWARDS", new int[]{activity.activityId, progress});

			},
			                   null);
		}
	}
}
