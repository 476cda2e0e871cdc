/*
 * Holds the yellow VIP gift logic that the gift panels share. While registered, it listens on
 * protocols 38002 and 38003, and it updates the account's gift flags when a 38002 reply succeeds.
 * It also looks up per-level gift lists in template tables. The panels call these lookups when
 * they refresh and send 38002 themselves, so the reply handled here is what hides them.
 */
using UnityEngine;
using Basic.Net.Protocol;
using Basic.Managers;

public class QQZoneProxy : PureMVC.Patterns.Proxy
{
	public static string NAME = "QQZoneProxy";
	/// <summary>
	/// Highest yellow VIP level. The panels use it to stop the next-level preview and to size the
	/// per-level list.
	/// </summary>
	public const int maxYellowVipLevel = 8;

	public QQZoneProxy() : base(NAME)
	{
	}

	public override void OnRegister()
	{
		ProtocolManager.AddListener<PtAction>(38002, _OnGetQzoneDailyGiftDown);
		ProtocolManager.AddListener<PtAction>(38003, _OpenNoviceGiftBox);
	}

	public override void OnRemove()
	{
		ProtocolManager.RemoveListener<PtAction>(38002, _OnGetQzoneDailyGiftDown);
		ProtocolManager.RemoveListener<PtAction>(38003, _OpenNoviceGiftBox);
	}

	/// <summary>
	/// On success, a non-novice account is marked as having taken its gift, while a novice account
	/// only has its novice flag cleared; both gift panels are then hidden. A nonzero code is only
	/// logged.
	/// </summary>
	private void _OnGetQzoneDailyGiftDown(int errCode)
	{
		if (errCode == 0)
		{
			if (AccountManager.instance.qzoneUserInfo.is_novice == 0)
			{
				AccountManager.instance.qzoneUserInfo.have_gotton_gift = 1;
			}
			else
			{
				AccountManager.instance.qzoneUserInfo.is_novice = 0;
			}
			SendNotification("HIDE_DAILY_GIFT_PANEL");
			SendNotification("HIDE_NOVICE_GIFT_PANEL");
		}
		else
		{
			Log.Debug("errCode: " + errCode);
		}
	}

	private void _OpenNoviceGiftBox(int errCode)
	{
	}

	/// <summary>
	/// Searches the table row by row for a matching vipLevel. A level with no matching row falls
	/// back to the first row's list instead of returning nothing.
	/// </summary>
	public GoodsSpec[] GetNoviceExtGift(int vipLevel)
	{
		int i = vipLevel;
		for (int j = 0; j < TPLManager.instance.yellowVipTplItems.Length; j++)
		{
			if (TPLManager.instance.yellowVipTplItems[j].vipLevel == i)
			{
				return TPLManager.instance.yellowVipTplItems[j].noviceGift;
			}
		}
		return TPLManager.instance.yellowVipTplItems[0].noviceGift;
	}

	public GoodsSpec[] GetDailyGift(int vipLevel)
	{
		int i = vipLevel;
		for (int j = 0; j < TPLManager.instance.yellowVipTplItems.Length; j++)
		{
			if (TPLManager.instance.yellowVipTplItems[j].vipLevel == i)
			{
				return TPLManager.instance.yellowVipTplItems[j].dailyGift;
			}
		}
		return TPLManager.instance.yellowVipTplItems[0].dailyGift;
	}

	public GoodsSpec[] GetYearVipExtGift(int vipLevel)
	{
		int i = vipLevel;
		for (int j = 0; j < TPLManager.instance.yellowVipTplItems.Length; j++)
		{
			if (TPLManager.instance.yellowVipTplItems[j].vipLevel == i)
			{
				return TPLManager.instance.yellowVipTplItems[j].yearVipExtGift;
			}
		}
		return TPLManager.instance.yellowVipTplItems[0].yearVipExtGift;
	}

	/// <summary>
	/// Uses the same match-or-first-row lookup, but keyed on the level field of the upgrade gift
	/// table.
	/// </summary>
	public GoodsSpec[] GetYellowVipUpgradeLvGift(int level)
	{
		for (int i = 0; i < TPLManager.instance.yellowVipUpgradeLvGiftItems.Length; i++)
		{
			if (TPLManager.instance.yellowVipUpgradeLvGiftItems[i].level == level)
			{
				return TPLManager.instance.yellowVipUpgradeLvGiftItems[i].upgradeExtGift;
			}
		}
		return TPLManager.instance.yellowVipUpgradeLvGiftItems[0].upgradeExtGift;
	}
}
