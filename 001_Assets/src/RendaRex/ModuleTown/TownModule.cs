/*
 * Defines the town module: loading goes to the town scene through AutoFade, and isLoading stays
 * true while the fade runs. _Start registers TownMediator and, outside the simulator, finishes
 * entry by hiding the login and loading panels, sending the entry protocols, running SDK hooks and
 * possibly showing notices. _Dispose removes the mediator by name.
 */
using UnityEngine;
using Basic.Managers.Helper;
using Basic.Managers;
using Helper;
using Loader;
using System.Collections.Generic;

public class TownModule : BaseModule
{
	private bool _isLocalGame = true;
	   
	public TownModule () : base (null)
	{
	}
	public override float prepareTime {
		get {
			return 0.9f;
		}
	}

	public override bool isLoading {
		get {
			return AutoFade.Fading;
		}
	}
	
	protected override void _LoadLevel ()
	{
		// Loads _scene through AutoFade with black as the fade color.
		AutoFade.LoadLevel (_scene, 1.0f, 1.0f, Color.black);
	}

	protected override void _Start ()
	{
		HttpHelper.HttpRequest(4005,"log_player_action");
		Resources.UnloadUnusedAssets ();
		// Registered before _AfterEnterTown, so the mediator's OnRegister has already built the
		// town UI when entry finishes.
		facade.RegisterMediator (new TownMediator ());
		if (!GameConfig.ISSIMULATOR) {
			_AfterEnterTown ();
		}
	}

	private void _AfterEnterTown ()
	{
        facade.SendNotification("HIDE_SELECT_PANEL");
		LoginPrepareProgressPanel.Hide ();
		_SendProtocols ();
		LoadingPanel.HideLoading ();
		FaceBookHelper.instance.loginAction();
		//开启广告
		if (SDKHelper.instance.sdkParent.useChartboost == true) {
			ChartboostSDK.Chartboost.showInterstitial(ChartboostSDK.CBLocation.Default);
		}
		SDKHelper.instance.AfterEnterGame ();
		if(GameConfig.instance.hasWemeSDK){
			Weme_AndroidSDKHelper.AddWemeSDK();
		}
		_ShowNotice();
	}
	//进入游戏后发送协议
	private void _SendProtocols ()
	{
		ProtocolManager.instance.SendMessage (35001);
		ProtocolManager.instance.SendMessage (10005);
		ProtocolManager.instance.SendMessage (15514);
		// The guild request is sent only once the player level reaches showGuildLevel.
		if (PlayerManager.instance.player.playerLevel >= PlayerManager.instance.showGuildLevel) {
			ProtocolManager.instance.SendMessage(30040);
		}
		if (PlayerManager.instance.player.playerLevel >= PlayerManager.instance.showActivityBattleLevel) {
			BookManager.instance.chapters.Find(item=>item.type == DotaType.Activity)
				.chapters.ForEach (item=> {
			});
		}
		if (PlayerManager.instance.player.playerLevel >= PlayerManager.instance.showGuildExpeditionLevel) {
			BookManager.instance.chapters.Find (item => item.type == DotaType.Prediction)
				.chapters.ForEach (item => {
			});
		}
	}
	
	protected override void _Dispose ()
	{
		facade.RemoveMediator (TownMediator.NAME);
	}

	private void _ShowNotice(){
		// Notices show only from level 5. If task 5016 exists, the forced notice is sent only when
		// its status is 2. If it does not exist, SHOW_INNER_NOTICES is sent once for each update
		// notice whose id is neither 3 nor 4.
		if (PlayerManager.instance.player.playerLevel >= 5) {
				NetProtocol.Update_achievementDown achievementDown = TaskManager.instance.GetTaskById(5016);
				if(achievementDown!=null){
					if(achievementDown.status == 2){
						facade.SendNotification ("SHOW_NOTICES_PANEL_FORCE",InnerNoticesManager.instance.phoneLoginTaskIndex1);
					}
				}
				else{
					List<NetProtocol.AnouncementDown> notices = InnerNoticesManager.instance.updateNotices;
					if(notices!=null){
						for(int i=0;i<notices.Count;i++){
							if(notices[i].id!=3 && notices[i].id!=4)
							facade.SendNotification ("SHOW_INNER_NOTICES");
						}
					}
				}
		}
	}

}
