/*
 * Drives the PVP main screen. Its buttons send notifications through the shared facade, and
 * UpdatePVPPanelInfo rebuilds the view from the PVP proxy's player data, the saved PVP team and
 * the VIP template limits. Each refresh picks one of three states (no attempts left, cooldown
 * running, or ready to challenge) and fills the opponent and defender rows. While a cooldown runs,
 * the TimeCount coroutine lowers _timeLeft once per second and restores the ready state at zero.
 * OnEnable, the refresh, TimeCount, OnDisable and _Dispose share _calculateTime and
 * _timeCountFunRunTimes, which guard against starting a second countdown loop.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

using UnityEngine;

using PureMVC.Patterns;
using Basic.Managers;
using NetProtocol;

public class PVPPanel : Panel
{
	/// <summary>
	/// UpdatePVPPanelInfo subtracts the elapsed interval from this cooldown length, and TimeCount
	/// then lowers the result by one each second.
	/// </summary>
	const long SECONDOFMINUTE = 600;
	Layout_PVPPanel _mLayout;
	/// <summary>
	/// The layout is fetched lazily from the same GameObject on first access and then cached. Every
	/// control property below reads through it.
	/// </summary>
	Layout_PVPPanel _layout
	{
		get
		{
			if (_mLayout == null)
			{
				_mLayout = GetComponent<Layout_PVPPanel>();
			}
			return _mLayout;
		}
	}
	
	public PVPProxy proxy { get { return Facade.Instance.RetrieveProxy(PVPProxy.NAME) as PVPProxy; } }
	public UIButton btnWebClose { get { return _layout.btnWebClose; } }
	public UIButton btnClose { get { return _layout.btnClose;  } }
	public UIButton btnPVPRank { get { return _layout.btnPVPRank;  } }
	public UIButton btnReward { get { return _layout.btnReward; } }
	public UIButton btnChange { get { return _layout.btnChange;  } }
	public UIButton btnFightRecord { get { return _layout.btnFightRecord; } }
	public UIButton btnRecharge { get { return _layout.btnRecharge; } }

	public UIButton btnPVPFight { get { return _layout.btnPVPFight;  } }
	public UIButton btnResetPVP { get { return _layout.btnResetPVP;  } }

	public UIButton btnBuyPVPCount { get { return _layout.btnBuyPVPCount;  } }

	public UISprite btnShow { get { return _layout.btnShow; } }

	public UILabel txtPvPRemainTime { get { return _layout.txtPvPRemainTime; } }
	public UILabel txtMyPVPRank { get { return _layout.txtMyPVPRank; } }
	public UILabel txtMyPower { get { return _layout.txtMyPower; } }
	public UILabel txtTimeCount { get { return _layout.txtTimeCount; } }

	public UITexture imgFirstHero { get { return _layout.imgFirstHero; } }
	
	public GameObject objTime { get { return _layout.objTime; } }

	public Phalanx defenders { get { return _layout.defenders; } }

	public Phalanx phalanx { get { return _layout.phalanx; } }

	public float xOffset { get { return _layout.xOffset; } }

	/// <summary>
	/// Cooldown still to count. UpdatePVPPanelInfo sets it and only TimeCount decrements it.
	/// </summary>
	long _timeLeft = 0;

	HeroAnimationCamera _heroWatcher;

	Vector3 _secondPlayerTempPos = Vector3.zero;

	protected override void _PreStart ()
	{
		txtMyPVPRank.text = string.Empty;
	}

	/// <summary>
	/// Hides the town UI while this panel is shown. If cooldown remains, it restarts the countdown,
	/// but only when no TimeCount loop is counted as running.
	/// </summary>
	void OnEnable()
	{
		base.OnEnable();
		if(UIUtil.GetPanel<TownUI>()!=null)
			UIUtil.GetPanel<TownUI>().gameObject.SetActive(false);
		if(_timeLeft > 0)
		{
			_calculateTime  = true;
			if(_timeCountFunRunTimes < 1)
				StartCoroutine(TimeCount());
		}
	}

	/// <summary>
	/// Subscribes all nine button handlers. _Dispose removes the same nine, so any handler added
	/// here needs a matching removal there.
	/// </summary>
	protected override void _Init ()
	{
		objTime.SetActive(false);

		Pool.GetComponent<UIEventListener>(btnClose).onClick += _OnClickBtnClose;

		Pool.GetComponent<UIEventListener>(btnPVPRank).onClick += _OnClickBtnRank;

		Pool.GetComponent<UIEventListener>(btnReward).onClick += _OnClickBtnReward;

		Pool.GetComponent<UIEventListener>(btnChange).onClick += _OnClickBtnChange;

		Pool.GetComponent<UIEventListener>(btnFightRecord).onClick += _OnClickBtnFightRecord;

		Pool.GetComponent<UIEventListener>(btnRecharge).onClick += _OnClickBtnRecharge;

		Pool.GetComponent<UIEventListener>(btnPVPFight).onClick += _OnPVPFightClick;

		Pool.GetComponent<UIEventListener>(btnResetPVP).onClick += _OnPVPReset;

		Pool.GetComponent<UIEventListener>(btnBuyPVPCount).onClick += _OnClickBuyPVPCount;


		if(btnWebClose!=null)
		{
			btnWebClose.gameObject.SetActive(false);
		}
		btnClose.gameObject.SetActive(true);

		// This is only a hint: the panel still opens when no PVP defending team is saved.
		if(HeroManager.instance.GetTeamIDsFromPlayerPrefs((int)TeamKind.PVP).Count == 0)
		{
			Hint.Show(OTManager.Get("PVP_no_pvp_defend_team"));
		}
	}
	
	protected override void _Dispose ()
	{
		Pool.GetComponent<UIEventListener>(btnClose).onClick -= _OnClickBtnClose;
		Pool.GetComponent<UIEventListener>(btnPVPRank).onClick -= _OnClickBtnRank;
		Pool.GetComponent<UIEventListener>(btnReward).onClick -= _OnClickBtnReward;
		Pool.GetComponent<UIEventListener>(btnChange).onClick -= _OnClickBtnChange;
		Pool.GetComponent<UIEventListener>(btnFightRecord).onClick -= _OnClickBtnFightRecord;
		Pool.GetComponent<UIEventListener>(btnRecharge).onClick -= _OnClickBtnRecharge;

		Pool.GetComponent<UIEventListener>(btnPVPFight).onClick -= _OnPVPFightClick;
		Pool.GetComponent<UIEventListener>(btnResetPVP).onClick -= _OnPVPReset;
		Pool.GetComponent<UIEventListener>(btnBuyPVPCount).onClick -= _OnClickBuyPVPCount;

		// Clearing the flag makes a running TimeCount leave its loop after its current one-second
		// wait. Resetting the counter lets a later open start a new loop.
		_calculateTime = false;
		_timeCountFunRunTimes = 0;
		Facade.Instance.SendNotification(TownNotes.CHECK_BACK_TO_TOWN);
	}
	
	void _OnHeroClick (GameObject go)
	{
		imgFirstHero.collider.enabled = false;
		// The collider stays off for the number of seconds PlayRandAnimation returns, then
		// _SetAnimationClickEnable turns it back on, so clicks during the animation are ignored.
		Invoke("_SetAnimationClickEnable",_heroWatcher.PlayRandAnimation());
	}
	
	void _SetAnimationClickEnable ()
	{
		imgFirstHero.collider.enabled = true;
	}

	protected override void _Inited ()
	{
		Log.Debug("------------------------------------------PVP _Inited ---");
		base._Inited ();
		Facade.Instance.SendNotification(PVPNote.UPDATE_PVP_PANEL);
    }
	
	void _OnClickBtnClose(GameObject go)
	{
		Audio.PlayClickClose();
		Facade.Instance.SendNotification(PVPNote.HIDE_PVP_PANEL);
		Facade.Instance.SendNotification(TaskNotes.TASK_HIDE_TARGET_PANEL, GotoCmd.Type.Sports);
		Facade.Instance.SendNotification(SevenDayActivityNotes.SEVEN_HIDE_TARGET_PANEL, SevenGotoCmd.Type.Sports);
	}

	void _OnClickBtnRank (GameObject go)
	{
		Audio.PlayClickOk();
		proxy.GetPVPRankInfo();
		Facade.Instance.SendNotification(PVPNote.SHOW_PVP_RANK_PANEL);
	}

	void _OnClickBtnReward (GameObject go)
	{
		Audio.PlayClickOk();
		Facade.Instance.SendNotification(PVPNote.SHOW_PVP_REWARD_PANEL);
	}

	void _OnClickBtnChange (GameObject go)
	{
		Audio.PlayClickOk();
		Facade.Instance.SendNotification(PVPNote.UPDATE_PVP_PANEL);
	}

	void _OnClickBtnFightRecord (GameObject go)
	{
		Audio.PlayClickOk();
		// UpdatePVPPanelInfo shows btnShow only while isOperate is true, so clearing it here also
		// keeps btnShow hidden on later refreshes.
		PVPManager.instance.isOperate = false;;
		btnShow.gameObject.SetActive(false);
		Facade.Instance.SendNotification(PVPNote.SHOW_PVP_FIGHT_RECORD_PANEL);
	}

	void _OnClickBtnRecharge(GameObject go)
	{
		Audio.PlayClickOk();
		// The shop opens only once the player's level has reached showShopLevel. Otherwise a hint
		// names the required level.
		if(PlayerManager.instance.showShopLevel <= PlayerManager.me.playerLevel)
			Facade.Instance.SendNotification(ShopNotes.SHOW_SHOP,ShopCommodity.ShopType.Diamond);
		else
			Hint.Show(OTManager.Get("town_open_limit",PlayerManager.instance.showShopLevel.ToString()));

	}

	void _OnPVPFightClick(GameObject go)
	{
		Audio.PlayClickOk();
		// Opens the formation module for the PVP team. Confirming and cancelling both send the
		// same refresh notification.
		Basic.Managers.ModuleManager.instance.AddAdditionalModule(typeof(FormationModule), 
		                                                          new MutualFormation(){ type = TeamKind.PVP, 
																  onConfirm = _OnClickFormationPanelFight,
																  onCancel = _OnClickFormationPanelClose});
	}

	public void _OnClickFormationPanelClose()
	{
		Facade.Instance.SendNotification(Anotation.UPADAE_PVP_PANEL);
	}

	public void _OnClickFormationPanelFight()
	{
		Facade.Instance.SendNotification(Anotation.UPADAE_PVP_PANEL);
	}

	void _OnPVPReset(GameObject go)
	{
		Audio.PlayClickOk();
		Facade.Instance.SendNotification(PVPNote.RESET_PVP_DATA);
	}

	void _OnClickBuyPVPCount(GameObject go)
	{
		Audio.PlayClickOk();
		Facade.Instance.SendNotification(Anotation.PVP_TIME_RECHARGE);
	}

	/// <summary>
	/// Rebuilds the whole panel in order: team power first, then counters, cooldown state and
	/// opponents (only when the proxy holds player data), and finally the defender row. Each row is
	/// reset to its new count, so repeated calls do not pile up items.
	/// </summary>
	public void UpdatePVPPanelInfo()
	{
		if(PVPManager.instance.isOperate == true)
			btnShow.gameObject.SetActive(true);
		else
			btnShow.gameObject.SetActive(false);

		int j = HeroManager.instance.GetTeamIDsFromPlayerPrefs((int)TeamKind.PVP).Count;
		if(j > 0)
		{
			// The power shown is the plain sum over the saved PVP team. For powers 1200, 900 and
			// 1500 the label reads 3600.
			int AllPower = 0;
			List<int> Idlist = HeroManager.instance.GetTeamIDsFromPlayerPrefs((int)TeamKind.PVP);
			List<HeroData> herodatalist = Idlist.ConvertAll(item=>HeroManager.instance.GetHeroByPetid(item));
			herodatalist.Sort((a,b)=>{return a.queue.CompareTo(b.queue);});
			Idlist = herodatalist.ConvertAll(item => item.tplID);
			for(int i= 0 ;i <j ;i++)
			{
				AllPower += herodatalist[i].power;
			}
			txtMyPower.text = AllPower.ToString();
		}
		else
		{
			txtMyPower.text = "0";
		}

		// Without player data, only the power label and the defender row are refreshed, and the
		// counters and opponents keep their old values.
		if(proxy.pvp_player_down != null)
		{
			txtPvPRemainTime.text = OTManager.Get("gui_PP_remain",proxy.pvp_player_down.pvp_times.ToString() ,proxy.pvp_player_down.pvp_max_time.ToString());
			txtMyPVPRank.text = proxy.pvp_player_down.pvp_rank.ToString();
			if((int)GameConfig.PLATFORM == (int)PLATFORM_LABEL.KONGREGATE)
			{
				LORVARA_Kongregate_WebSDKHelper.LoadStatisticPVPRank(proxy.pvp_player_down.pvp_rank);
			}
		
			// Example: if the interval since pvp_internal_time is 200, _timeLeft is 400. If the
			// interval reaches SECONDOFMINUTE or more, the value is zero or negative and the ready
			// branch runs.
			_timeLeft = SECONDOFMINUTE - TimeManager.instance.GetTimeInterval(proxy.pvp_player_down.pvp_internal_time);
			// Zero attempts is checked before a running cooldown, so with no attempts the timer
			// stays hidden even when time is left.
			if(proxy.pvp_player_down.pvp_times == 0)
			{
				btnChange.gameObject.SetActive(false);
				objTime.SetActive(false);
				// Buying is offered only when the VIP row for the player's level allows purchases
				// and fewer than that limit have been bought. Otherwise btnBuyPVPCount and
				// btnResetPVP keep their previous visibility.
				if(TPLManager.instance.vipTplItems[(int)(PlayerManager.me.playerVipLevel)].max_buy_pvp_times > 0 
				   && proxy.pvp_player_down.buy_pvp_time < TPLManager.instance.vipTplItems[(int)(PlayerManager.me.playerVipLevel)].max_buy_pvp_times)
				{
					btnBuyPVPCount.gameObject.SetActive(true);
					btnResetPVP.gameObject.SetActive(false);
				}
			}
			else if(_timeLeft > 0)
			{
				btnChange.gameObject.SetActive(false);
				objTime.SetActive(true);
				btnBuyPVPCount.gameObject.SetActive(false);
				// Skipping the cooldown is offered only when the VIP row's can_cancel_pvp_cd_time
				// is exactly 1.
				if(TPLManager.instance.vipTplItems[(int)(PlayerManager.me.playerVipLevel)].can_cancel_pvp_cd_time == 1)
				{
					btnResetPVP.gameObject.SetActive(true);
				}
				// Unity cannot start a coroutine on an inactive GameObject. When the panel is
				// inactive, OnEnable checks _timeLeft again and starts the countdown instead.
				if(gameObject.activeSelf)
				{
					_calculateTime = true;
					if(_timeCountFunRunTimes < 1)
						StartCoroutine(TimeCount());
				}
			}
			else
			{
				objTime.SetActive(false);
				btnResetPVP.gameObject.SetActive(false);
				btnChange.gameObject.SetActive(true);
			}

			int i = proxy.pvp_player_down.pvp_fight_players.Length;
			// The opponent row is resized before it is filled, so items[j1] exists for every index
			// below i.
			phalanx.Reset(1, i , i);

			if(i > 0)
			{
				Player_list_hero[] rank_player_heros = proxy.pvp_player_down.pvp_fight_players;
				// Sorts the proxy's own array in place by ascending rank, so item 0 shows the
				// best-ranked opponent.
				Array.Sort(rank_player_heros,(p1,p2)=>{return p1.rank.CompareTo(p2.rank);});
				for(int j1 = 0; j1 < i ; j1++)
				{
                    Pool.GetComponent<PVPPlayerInfoItem>(phalanx.items[j1]).UpdatePVPPlayerInfo(rank_player_heros[j1]);
				}
			}
		}

		// The defender row is refreshed from the saved team even when the proxy holds no player
		// data.
		List<HeroData> herolist = HeroManager.instance.GetTeamHeroData((int)TeamKind.PVP);
		defenders.Reset(1 , herolist.Count , herolist.Count);
		for(int i = 0 ; i < herolist.Count ;i++)
		{
			Pool.GetComponent<DefenderItem>(defenders.items[i]).UpdateInfo(herolist[i]);
		}
	}

	/// <summary>
	/// Loop condition for TimeCount. Clearing it anywhere ends the countdown after the current
	/// wait.
	/// </summary>
	bool _calculateTime = false;

	/// <summary>
	/// Number of TimeCount loops counted as running. Callers start a new loop only while this is
	/// below 1.
	/// </summary>
	int _timeCountFunRunTimes = 0;
	/// <summary>
	/// Each pass waits one second, lowers _timeLeft and shows it. With _timeLeft at 2, the label
	/// shows 1 and then 0, and the next pass hides the timer, shows btnChange and stops.
	/// </summary>
	IEnumerator TimeCount()
	{
		_timeCountFunRunTimes++;
		while(_calculateTime)
		{
			if(_timeLeft > 0)
			{
				yield return new WaitForSeconds(1);
				_timeLeft--;
				txtTimeCount.text = TimeManager.instance.ChangeTime(_timeLeft);
				txtTimeCount.gameObject.SetActive(true);
			}
			else
			{
				txtTimeCount.gameObject.SetActive(false);
				btnChange.gameObject.SetActive(true);
				btnResetPVP.gameObject.SetActive(false);
				objTime.SetActive(false);
				_calculateTime = false;
			}
		}
		// This line is not reached when Unity stops the coroutine because its GameObject was
		// deactivated. In that case OnDisable sets the counter back to 0.
		_timeCountFunRunTimes--;
	}
	/// <summary>
	/// A lighter refresh for when the attempt count changes. It writes the counter as times/max
	/// without the localised template, hides the buy button and shows the change button.
	/// </summary>
	public void UpdatePVPTimes()
	{
		txtPvPRemainTime.text = proxy.pvp_player_down.pvp_times.ToString() + "/" + proxy.pvp_player_down.pvp_max_time;
		btnBuyPVPCount.gameObject.SetActive(false);
		btnChange.gameObject.SetActive(true);
	}
	protected override void OnDestroy ()
	{
		base.OnDestroy ();
	}
	void OnDisable()
	{
		base.OnDisable();
		_calculateTime = false;
		_timeCountFunRunTimes = 0;
	}
}
