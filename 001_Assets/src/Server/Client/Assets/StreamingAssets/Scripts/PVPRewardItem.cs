/*
 * Fills the PVP reward view in three steps. It picks the reward template whose rank range holds
 * the player's PVP rank and writes that range into a label. It lists that tier's rewards, then
 * lists the rewards of the first six tiers and moves the extra-rewards block under the second
 * label. UpdatePVPRewardItem runs these steps in order, because the reward list reads the index
 * the first step stores.
 */
using Basic.Managers;
using UnityEngine;
public class PVPRewardItem : MonoBehaviour
{
	private const int MAX_REWARD_LIST_COUNT = 6;

    private Layout_PVPRewardItem _mLayout;
    private Layout_PVPRewardItem _layout {
        get{
            if (_mLayout == null){
                _mLayout = GetComponent<Layout_PVPRewardItem>();
            }
            return _mLayout;
        }
    }

    public PVPProxy proxy {
        get {
            return PureMVC.Patterns.Facade.Instance.RetrieveProxy(PVPProxy.NAME) as PVPProxy;
        }
    }

    public UILabel txtPVPRewardInfo1 {
        get {
            return _layout.txtPVPRewardInfo1;
        }
    }

    public UILabel txtPVPRewardInfo2 {
        get {
            return _layout.txtPVPRewardInfo2;
        }
    }

    public Phalanx myRewardList {
        get {
            return _layout.myRewardList;
        }
    }

    public Phalanx[] AllRewardList {
        get {
            return _layout.AllRewardList;
        }
    }

	private Transform _allGameObj;

	/// <summary>
	/// Index into pvpRewardTplItems, chosen by GetRewardInfo and read by UpdateMyRewardItem.
	/// </summary>
	private int useRewardIndex;

	private void Awake()
	{
		// Caches the child named extraRewards, which UpdateAllRewardList repositions.
		_allGameObj = UIUtil.GetChildByName<Transform>(base.gameObject, "extraRewards", true);
	}

	public void UpdatePVPRewardItem()
	{
		GetRewardInfo();
		UpdateMyRewardItem();
		UpdateAllRewardList();
	}

	private void GetRewardInfo()
	{
		// Takes the first template whose inclusive range holds the rank. If none does, the index
		// keeps its previous value, which is 0 on first use.
		for (int i = 0; i < TPLManager.instance.pvpRewardTplItems.Length; i++)
		{
			if (proxy.pvp_player_down.pvp_rank >= TPLManager.instance.pvpRewardTplItems[i].minRank && proxy.pvp_player_down.pvp_rank <= TPLManager.instance.pvpRewardTplItems[i].maxRank)
			{
				useRewardIndex = i;
				break;
			}
		}
		string text;
		// A range wider than one rank prints as min-max: 4 and 10 give "4-10". A single rank such
		// as 1 to 1 prints just "1".
		if (TPLManager.instance.pvpRewardTplItems[useRewardIndex].maxRank - TPLManager.instance.pvpRewardTplItems[useRewardIndex].minRank >= 1)
		{
			text = TPLManager.instance.pvpRewardTplItems[useRewardIndex].minRank + "-" + TPLManager.instance.pvpRewardTplItems[useRewardIndex].maxRank;
		}
		else
		{
			text = TPLManager.instance.pvpRewardTplItems[useRewardIndex].minRank.ToString();
		}
		txtPVPRewardInfo1.text = OTManager.Get("PVP_pvp_reward1", new string[]
		{
			text
		});
		txtPVPRewardInfo2.text = OTManager.Get("PVP_pvp_reward2", new string[0]);
	}

	public void UpdateMyRewardItem()
	{
		int num = 0;
		num = TPLManager.instance.pvpRewardTplItems[useRewardIndex].rewardInfo.Length;
		// Resets the list by the tier's reward count, so items has an entry for each reward the
		// loop fills.
		myRewardList.Reset(1, num, num);
		for (int i = 0; i < num; i++)
		{
			Log.Debug(TPLManager.instance.pvpRewardTplItems[useRewardIndex].rewardInfo[i].rewardItemId);
			int rewardItemId = TPLManager.instance.pvpRewardTplItems[useRewardIndex].rewardInfo[i].rewardItemId;
			Pool.GetComponent<PVPRewardListInfo>(myRewardList.items[i]).UpdateRewardList(rewardItemId, TPLManager.instance.pvpRewardTplItems[useRewardIndex].rewardInfo[i].rewardItemCount.ToString());
		}
	}

	public void UpdateAllRewardList()
	{
		// Fills exactly six tier lists, so both pvpRewardTplItems and AllRewardList need at least
		// six entries.
		for (int i = 0; i < 6; i++)
		{
			int num = TPLManager.instance.pvpRewardTplItems[i].rewardInfo.Length;
			AllRewardList[i].Reset(1, num, num);
			for (int j = 0; j < num; j++)
			{
				int rewardItemId = TPLManager.instance.pvpRewardTplItems[i].rewardInfo[j].rewardItemId;
				Pool.GetComponent<PVPRewardListInfo>(AllRewardList[i].items[j]).UpdateRewardList(rewardItemId, TPLManager.instance.pvpRewardTplItems[i].rewardInfo[j].rewardItemCount.ToString());
			}
		}
		// Puts the block at the label's y minus its height. A label at y -100 with height 40 puts
		// it at -140, and x and z stay as they are.
		_allGameObj.localPosition = new Vector3(_allGameObj.localPosition.x, txtPVPRewardInfo2.transform.localPosition.y - (float)txtPVPRewardInfo2.height, _allGameObj.localPosition.z);
	}
}
