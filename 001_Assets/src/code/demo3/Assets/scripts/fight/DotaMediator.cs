/*
 * Runs the battle screen from PureMVC notifications. On "DOTA_INIT" it hides the panels that were
 * open, switches the camera, loads this player's tutorial record from GamePrefs, spawns the DotaUI
 * and loads the fight background that DotaProxy names. Later notifications move to the next
 * opponent, update pickups, toggle UI parts, open and close the QTE and tutorial panels, and send
 * the end of a replay to a record panel, a reward or fail panel, or back to town. While entered,
 * it subscribes to the HeroAction pause events so it can freeze and resume background effects.
 * OnRemove undoes the entry and reshows the hidden panels.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using Basic;
using PureMVC.Patterns;
using PureMVC.Interfaces;
using Basic.Log;
using Basic.Managers;
using UnityEngine.UI;

public class DotaMediator : Mediator
{
	/// <summary>
	/// The full key adds the server number and the player id, so each player on each server has a
	/// separate tutorial record.
	/// </summary>
	public const string KEY_PREFIX = "ZSZB_BATTLE_TOTURIAL_";

	private string key
	{
		get
		{
			// Example: server 3 and player 42 give KEY_PREFIX + "3_42".
			return KEY_PREFIX + AccountManager.instance.gameServer.serverNo + "_" + PlayerManager.me.playerId;
		}
	}

	/// <summary>
	/// Each entry is a finished tutorial step: the turn id as a string followed by the integer
	/// AppearTime, with no separator. It is null outside the entered state.
	/// </summary>
	List<string> _battleToturilRecord = null;

	/// <summary>
	/// Filled by _HideEnterPanels and consumed by _ShowEnterPanels, so the exit restores exactly
	/// the set that was hidden on entry.
	/// </summary>
	private List<Panel> _enterShownPanels = null;

	private DotaScene _scene = null;

	private DotaUI _dotaUI = null;

	private QtePanel _qteUI = null;

	public static string NAME = "DotaMediator";

	private bool _isQte = false;

	private bool _isEnterSuccess = false;

	public DotaMediator():base(NAME)
	{

	}

	public DotaProxy proxy
	{
		// Looked up on every access, so it always returns whichever proxy is currently registered
		// under DotaProxy.NAME.
		get { return Facade.RetrieveProxy(DotaProxy.NAME) as DotaProxy;}	
	}

	public DotaScene scene
	{
		get {return _scene; }
	}

	public DotaUI dotaUI
	{
		get { return _dotaUI; }
	}

	public QtePanel qteUI
	{
		get { return  _qteUI; }
	}

	public override void OnRegister ()
	{
	}

	/// <summary>
	/// Returns early while any pause is still active, so overlapping pauses keep the background
	/// frozen until the last one ends. It then hides the mask, resumes paused particles and turns
	/// Animation and UVAnimCtrl components back on.
	/// </summary>
	void HeroAction_afterAnyPause(Hero attacker, List<Hero> targets, HeroAction action)
	{

		if(HeroAction.isAnyPausing)
			return ;

		if(scene.bg != null)
		{
			scene.mask.gameObject.SetActive(false);

			var ps = scene.bg.GetComponentsInChildren<ParticleSystem>();

			foreach(var p in ps)
			{
				if(p.isPaused)
					p.Play();
			}

			var anims = scene.bg.GetComponentsInChildren<Animation>();

			foreach(var a in anims)
			{
				a.enabled = true;
			}

			var uvAnims = scene.bg.GetComponentsInChildren<UVAnimCtrl>(true);

			foreach(var uvAnim in uvAnims)
			{
				uvAnim.isEnable = true;
			}
		}
	}

	/// <summary>
	/// Runs at the start of every pause with no guard. It shows the mask and stops the background's
	/// particles and animations, which the after-pause handler later undoes.
	/// </summary>
	void HeroAction_beforeAnyPause(Hero attacker, List<Hero> targets, HeroAction action)
	{
		if(scene.bg != null)
		{
			scene.mask.gameObject.SetActive(true);

			var ps = scene.bg.GetComponentsInChildren<ParticleSystem>();

			foreach(var p in ps)
			{
				if(p.isPlaying)
					p.Pause();
			}

			var anims = scene.bg.GetComponentsInChildren<Animation>();

			foreach(var a in anims)
			{
				a.enabled = false;
			}

			var uvAnims = scene.bg.GetComponentsInChildren<UVAnimCtrl>();

			foreach(var uvAnim in uvAnims)
			{
				uvAnim.isEnable = false;
			}
		}
	}

	private void _HideEnterPanels()
	{
		// Leaves out the BattleToturial panel, so the tutorial stays usable during the battle.
		_enterShownPanels = Panel.allPanelsWithFixDepth.FindAll(p => p != null && p.gameObject.activeSelf && !(p is BattleToturial));
		
		// 通过设置justHide的方式关闭面板，因为遮罩后挂的面板可能会有很多遮住的面板，通过Close的方法都需要重新刷新一遍
		_enterShownPanels.ForEach(p => p.justHide = true);		
		// 隐藏这些面板
		_enterShownPanels.ForEach(p => p.gameObject.SetActive(false));
	}
	
	/// <summary>
	/// Expects _HideEnterPanels to have run first, because _enterShownPanels is null otherwise. The
	/// null checks skip panels destroyed during the battle.
	/// </summary>
	private void _ShowEnterPanels()
	{
		// 显示之前隐藏的面板
		_enterShownPanels.ForEach(p => {if(p != null) p.gameObject.SetActive(true);});
		
		// 重新设置justHide为false
		_enterShownPanels.ForEach(p => {if(p != null) p.justHide = false;});
		
		_enterShownPanels = null;
	}

	public override void OnRemove()
	{
		// _ExitChangeScene returns early if _EnterChangeScene never ran, so removing a mediator
		// that was never initialised is harmless.
		_ExitChangeScene();
	}

	/// <summary>
	/// Releases only UI-level objects: dropped rewards, DotaUI, the tutorial panel, audio channel
	/// three and DisplayManager. The background and the pause subscriptions stay until
	/// _ExitChangeScene. justHide is reset before pooling so the recycled panel isn't left flagged.
	/// </summary>
	private void _ClearDotaSenceUI()
	{
		ItemRewardDroper.RemoveAll();

		if(_dotaUI != null)
		{
			Pool.Recycle(_dotaUI.gameObject);
			_dotaUI = null;
		}

		if(_battleToturialPanel != null)
		{
			_battleToturialPanel.justHide = false;
			Pool.Recycle(_battleToturialPanel.gameObject);
			_battleToturialPanel = null;
		}

		Audio.StopThree();

		DisplayManager.instance.Clear();
	}

	private void _ChangeScene()
	{
		// A '-' in currentBg marks a mirrored background. The name is loaded without it, and the
		// instance is flipped on x. Example: "-bg01" loads "bg01" with scale (-1,1,1).
		var bgName = proxy.currentBg.TrimStart('-');

		VersionHelper.instance.LoadFightBackground(bgName, () =>{
			// The load completes later, so the callback checks that the scene still exists and is
			// enabled. The old background is recycled only once a replacement was obtained.
			if(scene != null && scene.enabled)
			{
				var go = Pool.Get(proxy.currentBg.TrimStart('-'),scene.bgContainer,"DOTABG");

				if(go != null && proxy.currentBg.Contains("-"))
				{
					go.transform.localScale = new Vector3(-1f,1f,1f);
				}

				if(go != null)
				{
					if(scene.bg != null)
						Pool.Recycle(scene.bg);

					scene.bg = go;

					var uvAnims = scene.bg.GetComponentsInChildren<UVAnimCtrl>(true);

					foreach(var uvAnim in uvAnims)
					{
						uvAnim.isEnable = true;
					}
				}
			}
		});

		// Music, hero bar, turn count and guide record run at once, without waiting for the
		// background load.
		if(proxy.currentMusic != null)
			Audio.PlaySpeakerThree(proxy.currentMusic, true);
		
		_dotaUI.ShowHeroBar();
		_dotaUI.SetTurnCount();
		_SendGuideRecord();
	}


	private void _SendGuideRecord()
	{
		var actionMap = new Dictionary<string, GuideActionRecord.GuideAction>{
			{"100001001_0",GuideActionRecord.GuideAction.FIGHT_100001001_0},
			{"100001001_1",GuideActionRecord.GuideAction.FIGHT_100001001_1},
			{"100001001_2",GuideActionRecord.GuideAction.FIGHT_100001001_2},
			{"100001002_0",GuideActionRecord.GuideAction.FIGHT_100001002_0},
			{"100001002_1",GuideActionRecord.GuideAction.FIGHT_100001002_1},
			{"100001002_2",GuideActionRecord.GuideAction.FIGHT_100001002_2},
			{"100001003_0",GuideActionRecord.GuideAction.FIGHT_100001003_0},
			{"100001003_1",GuideActionRecord.GuideAction.FIGHT_100001003_1},
			{"100001003_2",GuideActionRecord.GuideAction.FIGHT_100001003_2},
			{"100001004_0",GuideActionRecord.GuideAction.FIGHT_100001004_0},
			{"100001004_1",GuideActionRecord.GuideAction.FIGHT_100001004_1},
			{"100001004_2",GuideActionRecord.GuideAction.FIGHT_100001004_2},
			{"100001005_0",GuideActionRecord.GuideAction.FIGHT_100001005_0},
			{"100001005_1",GuideActionRecord.GuideAction.FIGHT_100001005_1},
			{"100001005_2",GuideActionRecord.GuideAction.FIGHT_100001005_2},
		};

		// Example: copy 100001002 with proxy.order 1 gives "100001002_1" and sends
		// FIGHT_100001002_1. Any combination missing from the map sends nothing.
		var key = BookManager.instance.currentCopyID + "_" + proxy.order;

		if(actionMap.ContainsKey(key))
		{
			Toturial.SendGuideActionRecord(actionMap[key]);
		}
	}

	private void _EnterChangeScene()
	{
		// Set first, so _ExitChangeScene knows there is entry state to undo.
		_isEnterSuccess = true;
		_battleToturilRecord = new List<string>();

		CameraControl.instance.Change(CameraData.Type.DOTA);
		_HideEnterPanels();
		_scene = GameScene.instance.dotaScene.GetComponent<DotaScene>();
		_scene.mask.gameObject.SetActive(false);
		DotaQteCameraControl.instance.gameObject.SetActive(true);
		DotaQteCameraControl.instance.SetQteTransform(_scene.qteTransform);
		
		if(!GameConfig.ISSIMULATOR)
		{
			// Same comma-joined format that OVER_DOTA_TOTURIAL builds for proxy.battleRecord under
			// this key.
			var str = GamePrefs.GetString(key, null);
			if(!string.IsNullOrEmpty(str))
			{
				var strs = str.Split(',');
				_battleToturilRecord = new List<string>(Array.ConvertAll<string, string>(strs, s => s)); // just copy
			}
			
			if(_battleToturialPanel == null)
			{
				_battleToturialPanel = Pool.GetUI("GUI_BattleToturial").GetComponent<BattleToturial>();
				// Taken from the pool but kept inactive until a tutorial step shows it.
				_battleToturialPanel.gameObject.SetActive(false);
			}
		}


		HeroAction.beforeAnyPause += HeroAction_beforeAnyPause;
		HeroAction.afterAnyPause += HeroAction_afterAnyPause;
	}

	private void _ExitChangeScene()
	{
		// Nothing to undo if the battle was never entered.
		if(!_isEnterSuccess)
			return;

		_battleToturilRecord = null;

		// Unsubscribed before _scene is cleared, because both pause handlers read scene.
		HeroAction.beforeAnyPause -= HeroAction_beforeAnyPause;
		HeroAction.afterAnyPause -= HeroAction_afterAnyPause;

		Pool.Recycle(_scene.bg);
		_scene.bg = null;
		_scene = null;
		DotaQteCameraControl.instance.gameObject.SetActive(false);


		if(_battleToturialPanel != null)
		{
			_battleToturialPanel.justHide = false;
			Pool.Recycle(_battleToturialPanel.gameObject);
			_battleToturialPanel = null;
		}
		// Restores the panels hidden on entry, after the battle's own objects are released.
		_ShowEnterPanels();
	}

	private void _InitScene()
	{
		// Any formation module still loaded is dropped before the battle scene takes over.
		if(ModuleManager.instance.ExistAdditionalModule(typeof(FormationModule)))
		{
			ModuleManager.instance.RemoveAdditionalModule(typeof(FormationModule));
		}
	
		_EnterChangeScene();
		var go = Pool.GetUI("GUI_DotaUI");
		_dotaUI = go.GetComponent<DotaUI>();
		_dotaUI.InitHeroes();
		_dotaUI.SetTurnCount();
		// Must follow the DotaUI setup, because _ChangeScene calls ShowHeroBar on _dotaUI.
		_ChangeScene();

		// A replay of type 99 shows the formation tutorial after a 0.1 s delay.
		if(proxy.data.type == DotaType.Replay && proxy.data.replayData.type == 99)
		{
			Engine.Instance.DoAfter(0.1f,()=>{
				this.SendNotification("SHOW_TOTURIAL", new object[]{ToturialType.BATTLE_FORMATION, 0});
			});
		}
	}

	public override IList<string> ListNotificationInterests ()
	{
		// Each name here matches a case in HandleNotification. A name left out of this list never
		// reaches that switch.
		IList<string> interests = new List<string>();

		interests.Add("DOTA_INIT");
		interests.Add("DOTA_NEXT_OPP");
		interests.Add("DOTA_REPLAY_OVER");
		interests.Add("DOTA_GOON_TIP");
		interests.Add("DOTA_UPDATE_PICKUP");
		interests.Add ("DOTA_CLEAR_UI");
		interests.Add ("DOTA_SET_ENERGY_AND_BLOOD_DISABLE");
		interests.Add ("DOTA_HIDE_NO_NEED_COMPONENT");
		interests.Add ("DOTA_SHOW_NO_NEED_COMPONENT");
		interests.Add("DOTA_PICK_ALL");

		interests.Add("SHOW_DOTA_TOTURIAL");
		interests.Add("HIDE_DOTA_TOTURIAL");
		interests.Add("OVER_DOTA_TOTURIAL");

		interests.Add ("DOTA_HIDE_HERO_PHOTO");
		interests.Add ("DOTA_SHOW_HERO_PHOTO");

		interests.Add("SHOW_QTE_PANEL");
		interests.Add("HIDE_QTE_PANEL");
		interests.Add("SET_QTE_BUTTON_POSITION");
		interests.Add("QTE_BUTTION_CLICK_FINISH");

		interests.Add("FIGHT_QUICK_MATCH_REPLAY_OVER");

		return interests;
	}

	/// <summary>
	/// Created in _EnterChangeScene and released by OVER_DOTA_TOTURIAL, _ClearDotaSenceUI or
	/// _ExitChangeScene.
	/// </summary>
	BattleToturial _battleToturialPanel = null;

	public override void HandleNotification (INotification notification)
	{
		switch (notification.Name) 
		{
			case "DOTA_INIT":
				_InitScene();
				break;
			case "DOTA_NEXT_OPP":
				// Both calls are delayed 0.2 s; CheckBossOrder runs at once. The second delegate
				// binds the _dotaUI instance present right now.
				Engine.Instance.DoAfter (0.2f, _ChangeScene);
				Engine.Instance.DoAfter (0.2f, _dotaUI.TurnOverEnergyAndEnergyChange);
				_dotaUI.CheckBossOrder();	

				break;
			case "DOTA_REPLAY_OVER":
				// Type 99 replays clear the UI and go to town. Any other type disables the hero
				// bars and opens the fight record panel.
				if(proxy.data.replayData.type != 99)
				{
					Facade.SendNotification("DOTA_SET_ENERGY_AND_BLOOD_DISABLE");
					var panel = Pool.GetUI<FightRecordPanel>("GUI_FightRecordPanel");
					panel.UpdateContent(proxy.data,true);
				}
				else
				{
					_ClearDotaSenceUI();
					ModuleManager.instance.GotoModule(typeof(TownModule));
				}




				break;
			case "DOTA_GOON_TIP":
				var appearTime = AppearTime.APPEAR_TIME_FIGHT_START;
				// Order 0 and order 1 map to the two continue steps; any other order keeps
				// APPEAR_TIME_FIGHT_START.
				switch(proxy.order)
				{
				case 0:
					appearTime = AppearTime.APPEAR_TIME_TOTURIAL_GOON_1;
					break;
				case 1:
					appearTime = AppearTime.APPEAR_TIME_TOTURIAL_GOON_2;
					break;
				}

				object[] os = {appearTime,1};
				SendNotification("SHOW_DOTA_TOTURIAL", os);

				_dotaUI.PickAll();
			break;
			case "DOTA_UPDATE_PICKUP":
				if(_dotaUI != null)
				{
					// The body is an int cast to PickUpType. Goods and Gold add a light circle at
					// their counter; any other type only refreshes the counts.
					switch((PickUpType)(int)notification.Body)
					{
					case PickUpType.Goods:
						Pool.Get ("GUI_LightCircle", dotaUI.itemCountPos);
						break;
					case PickUpType.Gold:
						Pool.Get ("GUI_LightCircle", dotaUI.coinCountPos);
						break;

					}
					_dotaUI.UpdatePickup();
				}
			break;
			case "DOTA_CLEAR_UI":
				_ClearDotaSenceUI ();

			break;
			case "DOTA_SET_ENERGY_AND_BLOOD_DISABLE":
				if(_dotaUI != null)
				{
					_dotaUI.SetHeroEnergyAndBloodDisable();
				}

				break;
			case "DOTA_PICK_ALL":
				ItemRewardDroper.PickUpAll();
			break;
			case "DOTA_HIDE_NO_NEED_COMPONENT":
				// The body must be a bool. It is kept in _isQte and passed through with the show
				// or hide flag.
				_isQte = (bool)notification.Body;
				if(_dotaUI != null)
				{
					_dotaUI.ShowNoNeedComponent(false, _isQte);
				}
				break;
			case "DOTA_SHOW_NO_NEED_COMPONENT":
				_isQte = (bool)notification.Body;
				if(_dotaUI != null)
				{
					_dotaUI.ShowNoNeedComponent(true, _isQte);
				}
				break;
			case "DOTA_HIDE_HERO_PHOTO":
				if(_dotaUI != null)
				{
					// 设置之前显示的屏蔽头像
					_dotaUI.SetHeroPhoto(false);
				}
				break;
			case "DOTA_SHOW_HERO_PHOTO":
				if(_dotaUI != null)
				{
					// 设置之前显示的屏蔽头像
					_dotaUI.SetHeroPhoto(true);
				}
				break;
			case "SHOW_DOTA_TOTURIAL":
				break;
			case "HIDE_DOTA_TOTURIAL":
				if(_battleToturialPanel != null && _battleToturialPanel.gameObject.activeSelf)
					_battleToturialPanel.gameObject.SetActive(false);
				break;
			case "OVER_DOTA_TOTURIAL":
				// Needs both the panel and the record list. Example: turn 2 with appearTime 5
				// appends "25".
				_battleToturilRecord.Add(_battleToturialPanel.CurrentData.turnID.ToString()+(int)_battleToturialPanel.CurrentData.appearTime);
					
			
				// Joins the entries with commas, e.g. ["25","31"] gives "25,31". The string is
				// stored on the proxy together with this player's key.
				var sb = new System.Text.StringBuilder();
				for(var i = 0; i < _battleToturilRecord.Count; i++)
				{
					sb.Append(_battleToturilRecord[i]);
					if(i != _battleToturilRecord.Count - 1)
						sb.Append(",");
				}
				
				proxy.battleRecord = sb.ToString();
				proxy.battleRecordKey = key;

				Pool.Recycle(_battleToturialPanel.gameObject);
				_battleToturialPanel = null;

				break;
			case "SHOW_QTE_PANEL":
				// Creates at most one QTE panel; repeated show notifications reuse it.
				if(_qteUI == null)
				{
					_qteUI = Pool.GetUI<QtePanel>("GUI_QtePanel");
				}
				break;
			case "HIDE_QTE_PANEL":
				if(_qteUI != null)
				{
					Pool.Recycle(_qteUI.gameObject);
					_qteUI = null;
				}
				break;
			case "SET_QTE_BUTTON_POSITION":
				if(_qteUI != null)
				{
					Debug.Log("----------------- send Qte Pos ");
					// The body must be a Vector3.
					Vector3 pos = (Vector3)notification.Body;
					_qteUI.SetBtnPosition(pos);
				}
				break;
			case "QTE_BUTTION_CLICK_FINISH":
				if(_qteUI != null)
				{
					_qteUI.OnClickFinish();
				}
				break;
			case "FIGHT_QUICK_MATCH_REPLAY_OVER":
				_OnQuickMatchReplayOver();
				break;
		}
	}
	
	bool _IsToturialPassed(int turnId, AppearTime appearTime)
	{
		// Uses the same turn-id-plus-AppearTime encoding that OVER_DOTA_TOTURIAL writes.
		return _battleToturilRecord.Contains(turnId.ToString()+((int)appearTime));
	}

	// test
	public bool IsToturialPassed(int turnId, AppearTime appearTime)
	{
		return _IsToturialPassed(turnId, appearTime);
	}

	/// <summary>
	/// Clears the battle UI first. A win shows the reward panel, using the count of the first
	/// reward of type 2, or 0 if there is none or there are no rewards. A loss opens the fail
	/// panel.
	/// </summary>
	private void _OnQuickMatchReplayOver()
	{
		_ClearDotaSenceUI();
		
		if(proxy.isWin)
		{
			var reward = Pool.GetUI<CopyDotaReward>("GUI_CopyReward");
			if(proxy.data.rewards != null)
			{
				var r = proxy.data.rewards.Find(it => it.type == 2);
				if(r != null)
				{
					reward.UpdateContent(0, proxy.data, r.count);
				}
				else
				{
					reward.UpdateContent(0, proxy.data, 0);
				}
			}
			else
			{
				reward.UpdateContent(0, proxy.data, 0);
			}
		}
		else
		{
			Pool.GetUI("GUI_CopyFail");
		}
	}
}
