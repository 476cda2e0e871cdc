/*
 * Result panel for a team copy fight. UpdateContent fills the coin, damage and item fields from
 * the fight-over message and the mutual data rewards, animates a bar from the previous to the
 * current value, and opens a separate popup for rewards of type 4. The next button returns this
 * panel and the statistics panel to the pool, removes the Dota module and sends
 * EXIT_TEAM_COPY_FIGHT.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.Linq;
using UnityEngine;
using PureMVC.Interfaces;
using PureMVC.Patterns;
using Basic.Managers;

public class TeamCopyDotaReward : Panel
{
	private Layout_TeamCopyDotaReward _mLayout;
	private Layout_TeamCopyDotaReward _layout
	{
		get
		{
			// The layout component is looked up on first access and reused afterwards.
			if(_mLayout == null)
			{
				_mLayout = GetComponent<Layout_TeamCopyDotaReward>();
			}
			return _mLayout;
		}
	}
	
	private UIButton _btnNext { get { return _layout.btnNext; } }
	private UIButton _btnData { get { return _layout.btnData; } }
	private ProgressAnimationPlayer _sliderProcess { get { return _layout.turnProcess; } }
	private UILabel _txtCoin { get { return _layout.txtCoin; } }
	private UILabel _txtDamage { get { return _layout.txtDamage; } }
	private PhalanxBox phxItem { get { return _layout.phxboxItem; } }
	private UILabel _txtGuildCoin { get { return _layout.txtGuildCoin; } }
	private GameObject goGuildCoin { get { return _layout.goGuildCoin; } }

    private UILabel _txtAdd { get { return _layout.txtAdd; } }
    private UISprite imgProcess { get { return _layout.imgProcess; } }
	protected override void _Init()
	{
		base._Init ();

        Pool.GetComponent<UIEventListener>(_btnNext).onClick += _OnClickBtnNext;
        Pool.GetComponent<UIEventListener>(_btnData).onClick += _OnClickBtnData;
    }

	protected override void _Dispose()
	{
		Pool.GetComponent<UIEventListener>(_btnNext).onClick -= _OnClickBtnNext;
        Pool.GetComponent<UIEventListener>(_btnData).onClick -= _OnClickBtnData;
		base._Dispose();
	}

    public void UpdateContent(NetProtocol.TeamCopyFightOverDown fightOverExtReward, MutualDotaData data, int lastValue, 
                                int curValue, int total, int totalDamage = 0)
    {
        _txtCoin.text = fightOverExtReward.coin.ToString();

        // Rewards are split by type: type 4 goes to the separate popup, and every other type goes
        // to the icon row here.
        List<MutualDotaData.DotaReward> items = data.rewards.FindAll(it => it.type != 4);
        List<MutualDotaData.DotaReward> miscs = data.rewards.FindAll(it => it.type == 4);

        NetProtocol.KillReward[] killRewards = fightOverExtReward.killReward;
        int coin = 0;

        if (killRewards != null && killRewards.Length > 0)
        {
            for (int i = 0; i < killRewards.Length; i++)
            {
                GoodsEntity ge = ItemManager.instance.GetGoodsEntity(killRewards[i].goodsId);

                if (ge == null)
                    continue;

                // Kill rewards whose goods type is 5 fill the guild-coin field instead of the icon
                // row. The amount is assigned rather than summed, so the last such entry wins, and
                // entries with no goods entity are dropped.
                if (ge.type == 5)
                {
                    coin = killRewards[i].amount;
                    continue;
                }

                items.Add(new MutualDotaData.DotaReward() { item_id = killRewards[i].goodsId, count = killRewards[i].amount, type = (byte)ge.type });
            }

        }
        // Both lists are merged by type and item id, so duplicates from data.rewards and the kill
        // rewards show as one icon with the summed count.
        miscs = _FilterSameReward(miscs);
        items = _FilterSameReward(items);

        goGuildCoin.gameObject.SetActive(coin != 0);
        _txtGuildCoin.text = coin.ToString();

        phxItem.Reset(1, items.Count, items.Count);

        for (int i = 0; i < items.Count; i++)
        {
            Pool.GetComponent<ImageIcon>(phxItem.items[i]).UpdateContent(items[i].item_id, items[i].count);
        }

        // Progress is shown as fractions of total. For example, lastValue 25, curValue 40 and
        // total 100 give 0.25 and 0.40; the slider starts at the old fraction and the coroutine
        // draws the gain.
        float oldValue = 1.0f * lastValue / total;
        float newValue = 1.0f * curValue / total;
        _sliderProcess.interval = 0.01f;
        _sliderProcess.step = 0.01f;
        _sliderProcess.SetValue(oldValue);

        StartCoroutine(_ShowProgress(oldValue, newValue));

        _txtDamage.text = totalDamage.ToString();

        if (miscs != null && miscs.Count > 0)
        {
            FindGuildItemsPanel cp = Pool.GetUI<FindGuildItemsPanel>("GUI_FindGuildItemsPanel");
            cp.UpdateContent(miscs);
        }
    }

    /// <summary>
    /// Merges rewards that share type and item_id in place. Indices below m hold distinct rewards,
    /// and n is the last unchecked one. A match adds its count to the earlier entry, swaps it to n
    /// and shrinks n, so the swapped-in entry is checked next; no match advances m. For example,
    /// [A×1, B×2, A×3] keeps B, then merges A×3 into index 0, giving [A×4, B×2]. Order can change,
    /// and the summed count is written into the earlier reward object.
    /// </summary>
    private List<MutualDotaData.DotaReward> _FilterSameReward(List<MutualDotaData.DotaReward> rewards)
    {
        if (rewards != null && rewards.Count > 0)
        {
            //check if has same reward type&item_id
            int m = 1, n = rewards.Count - 1;
            while (m <= n)
            {
                for (int earlyBirds = 0; earlyBirds < m; earlyBirds++)
                {
                    // sort & calc count
                    if (rewards[earlyBirds].type == rewards[m].type &&
                       rewards[earlyBirds].item_id == rewards[m].item_id)
                    {
                        rewards[earlyBirds].count += rewards[m].count;
                        MutualDotaData.DotaReward tmpReward = rewards[n];
                        rewards[n] = rewards[m];
                        rewards[m] = tmpReward;
                        n--;
                        break;
                    }
                    else if (earlyBirds == m - 1)
                    {
                        m++;
                        break;
                    }
                }
            }
            return rewards.GetRange(0, m);
        }
        else
            return new List<MutualDotaData.DotaReward>();
    }

    /// <summary>
    /// Widens imgProcess from the old to the new fraction of the foreground width in 0.1 steps
    /// every 0.1 seconds, then sets the exact final width and shows the gain, e.g. 0.25 to 0.40
    /// gives "+15.00%". With no gain, both the bar and the label are hidden.
    /// </summary>
    private IEnumerator _ShowProgress(float oldValue, float newValue)
    {
        if (oldValue < newValue)
        {
            imgProcess.gameObject.SetActive(true);
            float time = 0f;
            while (time <= 1.0f)
            {
                imgProcess.width = (int)(_sliderProcess.slider.foregroundWidget.width * Mathf.Lerp(oldValue, newValue, time));
                yield return new WaitForSeconds(0.1f);
                time += 0.1f;
            }
            imgProcess.width = (int)(_sliderProcess.slider.foregroundWidget.width * newValue);
            _txtAdd.text = "+" + ((newValue - oldValue) * 100).ToString("#0.00") + "%";
            _txtAdd.gameObject.SetActive(true);
           
        }
        else
        {
            imgProcess.gameObject.SetActive(false);
            _txtAdd.gameObject.SetActive(false);
        }
    }

	/// <summary>
	/// The statistics panel, if open, and this panel return to the pool before the module is
	/// removed. The exit notification then carries the DotaProxy data wrapped in an object array.
	/// </summary>
	private void _OnClickBtnNext(GameObject go)
	{
        DotaProxy proxy = Facade.Instance.RetrieveProxy(DotaProxy.NAME) as DotaProxy;
        BookProxy bookProxy = Facade.Instance.RetrieveProxy(BookProxy.NAME) as BookProxy;
        var data = proxy.data;

        if (UIUtil.GetPanel<DotaStatistics>() != null)
            Pool.Recycle(UIUtil.GetPanel<DotaStatistics>().gameObject);
        Pool.Recycle(gameObject);
        ModuleManager.instance.RemoveAdditionalModule(typeof(DotaModule));
        Facade.Instance.SendNotification("EXIT_TEAM_COPY_FIGHT", new object[] {data});
	}

    private void _OnClickBtnData(GameObject go)
    {
        Pool.GetUI("GUI_DotaDataUI");
    }

	
}
