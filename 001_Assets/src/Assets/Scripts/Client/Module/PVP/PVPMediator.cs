/*
 * Drives the PVP screens from PureMVC notifications. Each SHOW, HIDE or UPDATE note opens a pooled
 * UI panel, closes it or refreshes it. One reference is kept per panel, so a repeated show note
 * does not open a second copy. Opening the main PVP panel first hides every active fixed-depth
 * panel and remembers them, and hiding it restores exactly that set. When a battle ends, the
 * external exit note reaches ExitPVPDota, which works through PVPProxy, resets the camera and may
 * raise the max-rank panel or a share prompt.
 */
using System.Collections.Generic;
using Basic;
using Basic.Managers;
using PureMVC.Interfaces;
using PureMVC.Patterns;
using UnityEngine;


class PVPMediator : Mediator
{
	public  static string NAME   = "PVPMediator";

	/// <summary>
	/// Each panel field is null while that panel is closed: SHOW handlers test it before fetching a
	/// panel, and HIDE handlers null it after ToClosePanel.
	/// </summary>
	private PVPPanel _pvpPanel         = null;
	private AllRankPanel _pvpRankPanel   = null;
	private PVPRewardPanel _pvpRewardPanel = null;
	private PVPPlayerInfoPanel _pvpPlayerInfoPanel = null;
	private PVPNoticePanel _pvpNoticePanel = null;
	private PVPFightRecordPanel _pvpFightRecordPanel = null;

	/// <summary>
	/// Filled by _HideEnterPanels when the PVP panel opens and set back to null by
	/// _ShowEnterPanels.
	/// </summary>
	private List<Panel> _enterShownPanels;
	
	public PVPMediator() : base(NAME)
	{
		
	}
	
	public override void OnRegister()
	{
		base.OnRegister();
	}
	
	public override void OnRemove()
	{
		// Only drops the references; no panel is closed here.
		_pvpPanel         = null;
		_pvpRankPanel   = null;
		_pvpRewardPanel = null;
		_pvpPlayerInfoPanel = null;
		_pvpNoticePanel = null;
		_pvpFightRecordPanel = null;
	}
	
	public override IList<string> ListNotificationInterests()
	{
		// The mediator is notified only of the names listed here, so a new case in
		// HandleNotification needs a matching entry.
		IList<string> list = new List<string>();
		list.Add(PVPNote.SHOW_PVP_PANEL);
		list.Add(PVPNote.HIDE_PVP_PANEL);
		list.Add(PVPNote.UPADAE_PVP_PANEL_INFO);
		list.Add(PVPNote.UPDATE_PVP_TIMES);
		list.Add(PVPNote.SHOW_PVP_RANK_PANEL);
		list.Add(PVPNote.HIDE_PVP_RANK_PANEL);
		list.Add(PVPNote.UPDATE_PVP_RANK_PANEL);
		list.Add(PVPNote.SHOW_PVP_REWARD_PANEL);
		list.Add(PVPNote.HIDE_PVP_REWARD_PANEL);
		list.Add(PVPNote.SHOW_PVP_PLAYERINFO_PANEL);
		list.Add(PVPNote.HIDE_PVP_PLAYERINFO_PANEL);
		list.Add(PVPNote.UPDATE_PVP_PLAYERINFO_PANEL);
		list.Add(PVPNote.SHOW_PVP_FIGHT_RECORD_PANEL);
		list.Add(PVPNote.HIDE_PVP_FIGHT_RECORD_PANEL);
		list.Add(PVPNote.UPDATE_PVP_FIGHT_RECORD_PANEL);
		list.Add(PVPNote.SHOW_PVP_NOTICE_PANEL);
		list.Add(PVPNote.HIDE_PVP_NOTICE_PANEL);
		list.Add(PVPNote.SHOW_PVP_BUY_NOTICE);
		list.Add("EXTERNAL_EXIT_DOTA");
		list.Add(PVPNote.MAX_RANK_PANEL);
		list.Add(PVPNote.Get_PLAYER_PET_INFO);
		list.Add(PVPNote.SHOW_PVP_ROB_PLAYER_INFO_PANEL);
		list.Add(PVPNote.SHOW_PVP_INFO_PANEL);
		return list;
	}
	
	public override void HandleNotification(INotification notification)
	{
		switch (notification.Name)
		{
			//PVP panel的打开，关闭，更新
		case PVPNote.SHOW_PVP_PANEL:
			{
				// Other panels are hidden only on first open; a repeat SHOW while the panel exists
				// just reactivates it.
				if (_pvpPanel == null)
				{
					_HideEnterPanels();
					GameObject pvpPanelGo = Pool.GetUI("GUI_PVPPanel");
					_pvpPanel = pvpPanelGo.GetComponent<PVPPanel>();
				}
				_pvpPanel.gameObject.SetActive(true);
			}
			break;
		case PVPNote.HIDE_PVP_PANEL:
			{
				if (_pvpPanel != null)
				{
					// The restore runs only when the panel was open, pairing it with the single
					// _HideEnterPanels call made on open.
					_pvpPanel.ToClosePanel();
					_pvpPanel = null;
					_ShowEnterPanels();
				}
			}
			break;
			
		case PVPNote.SHOW_PVP_RANK_PANEL:
			{
				if (_pvpRankPanel == null)
				{
					_pvpRankPanel = Pool.GetUI<AllRankPanel>("GUI_AllRankPanel");
					// GoPvpRank runs only when the shared rank panel is first fetched; a second
					// SHOW while it is open does nothing.
					_pvpRankPanel.GoPvpRank();
				}
			}
			break;
		case PVPNote.HIDE_PVP_RANK_PANEL:
			{
				if (_pvpRankPanel != null)
				{
					_pvpRankPanel.ToClosePanel();
					_pvpRankPanel = null;
				}
			}
			break;
		case PVPNote.UPDATE_PVP_RANK_PANEL:
			{
				if (_pvpRankPanel != null)
				{
					
				}
			}
			break;
			
			
			
		case PVPNote.UPADAE_PVP_PANEL_INFO:
			{
				if (_pvpPanel != null)
				{
					_pvpPanel.UpdatePVPPanelInfo();
				}
			}
			break;
			
		case PVPNote.UPDATE_PVP_TIMES:
			{
				if (_pvpPanel != null)
				{
					_pvpPanel.UpdatePVPTimes();
				}
			}
			break;
			
			//PVP 排名奖励Panel的打开关闭
		case PVPNote.SHOW_PVP_REWARD_PANEL:
			{
				if (_pvpRewardPanel == null)
				{
					GameObject go = Pool.GetUI("GUI_PVPRewardPanel");
					_pvpRewardPanel = go.GetComponent<PVPRewardPanel>();
				}
			}
			break;
		case PVPNote.HIDE_PVP_REWARD_PANEL:
			{
				if (_pvpRewardPanel != null)
				{
					_pvpRewardPanel.ToClosePanel();
					_pvpRewardPanel = null;
					
				}
			}
			break;
			
			
			//PVP对方玩家信息Panel的打开关闭和更新
		case PVPNote.SHOW_PVP_PLAYERINFO_PANEL:
			{
				if(_pvpPlayerInfoPanel == null)
				{
					GameObject go = Pool.GetUI("GUI_PVPPlayerInfoPanel");
					_pvpPlayerInfoPanel = go.GetComponent<PVPPlayerInfoPanel>();
					// Body is cast with as, so a body that is not a Player_list arrives as null;
					// the info is set only on first open, so a SHOW while the panel is open
					// ignores its new body.
					_pvpPlayerInfoPanel.UpdatePlayerInfoPanel(notification.Body as NetProtocol.Player_list);
				}
			}
			break;
		case PVPNote.HIDE_PVP_PLAYERINFO_PANEL:
			{
				if(_pvpPlayerInfoPanel != null)
				{
					_pvpPlayerInfoPanel.ToClosePanel();
					_pvpPlayerInfoPanel = null;
				}
			}
			break;
		case PVPNote.UPDATE_PVP_PLAYERINFO_PANEL:
			{
				if(_pvpPlayerInfoPanel != null)
				{

				}
			}
			break;
			
			//PVP NoticePanel 的打开关闭
		case PVPNote.SHOW_PVP_NOTICE_PANEL:
			{
				if(_pvpNoticePanel == null)
				{
					GameObject go = Pool.GetUI("GUI_PVPNoticePanel");
					_pvpNoticePanel = go.GetComponent<PVPNoticePanel>();
				}
				break;
			}
		case PVPNote.HIDE_PVP_NOTICE_PANEL:
			{
				if(_pvpNoticePanel != null)
				{
					_pvpNoticePanel.ToClosePanel();
					_pvpNoticePanel = null;
				}
				break;
			}
		case PVPNote.SHOW_PVP_BUY_NOTICE:
			{
				// No reference is kept, so each of these notes fetches another notice panel, and
				// this mediator never closes them.
				GameObject go = Pool.GetUI("GUI_PVPBuyNotice");
				PVPBuyNoticePanel panel = go.GetComponent<PVPBuyNoticePanel>();
				panel.ShowNotice(1f);
				break;
			}
		case "EXTERNAL_ENTER_DOTA_SUCCESS":
			{
				if (_pvpPanel != null)
				{
					// Only the object is recycled; _pvpPanel and _enterShownPanels are left as
					// they are.
					Pool.Recycle(_pvpPanel.gameObject);
				}

				break;
			}
		case PVPNote.SHOW_PVP_FIGHT_RECORD_PANEL:
			{
				if(_pvpFightRecordPanel == null)
				{
					GameObject go = Pool.GetUI("GUI_PVPFightRecordPanel");
					_pvpFightRecordPanel = go.GetComponent<PVPFightRecordPanel>();
				}
				break;
			}
		case PVPNote.HIDE_PVP_FIGHT_RECORD_PANEL:
			{
				if(_pvpFightRecordPanel != null)
				{
					_pvpFightRecordPanel.ToClosePanel();
					_pvpFightRecordPanel = null;
				}
				break;
			}
		case PVPNote.UPDATE_PVP_FIGHT_RECORD_PANEL:
			{
				if(_pvpFightRecordPanel != null)
				{
					_pvpFightRecordPanel.UpdatePVPFightRecordPanel();
				}
				break;
			}
		case "EXTERNAL_EXIT_DOTA":
			{
				ExitPVPDota(notification.Body as object[]);
				break;
			}
		case PVPNote.MAX_RANK_PANEL:
			{
				Pool.GetUI("GUI_RankPanel");
				break;
			}
		case PVPNote.Get_PLAYER_PET_INFO:
			{
				if(_pvpPlayerInfoPanel != null)
				{
					_pvpPlayerInfoPanel.UpdatePlayerPetInfo();
				}
				break;
			}

			//查看对方资料
		case PVPNote.SHOW_PVP_ROB_PLAYER_INFO_PANEL:
			{
				// Hard cast, unlike the as casts above: a body of another type throws
				// InvalidCastException.
				NetProtocol.GetPlayerRobInfoDown cmd = (NetProtocol.GetPlayerRobInfoDown)notification.Body;
				GuildRobPlayerInfoPanel panel = Pool.GetUI<GuildRobPlayerInfoPanel>("GUI_GuildRobPlayerInfo",true);
				panel.UpdateContent(cmd);
				break;
			}

		case PVPNote.SHOW_PVP_INFO_PANEL:
			{
				NetProtocol.Get_guildDown cmd = (NetProtocol.Get_guildDown)notification.Body;
				GuildInfoPanel panel = Pool.GetUI<GuildInfoPanel>("GUI_GuildPlayerInfoPanel",true);
				panel.UpdateContent(cmd);
				break;
			}
		}
	}
	private void _HideEnterPanels() {
		//pvp打开前关闭显示的panel
		_enterShownPanels = Panel.allPanelsWithFixDepth.FindAll(p => p != null && p.gameObject.activeSelf);
		// The flag is set on every collected panel before any is deactivated, and cleared only
		// after all are reactivated, so it stays true across both changes.
		_enterShownPanels.ForEach(p => p.justHide = true);
		_enterShownPanels.ForEach(p => p.gameObject.SetActive(false));
	}
	private void _ShowEnterPanels() {
		// Skips null entries, which for Unity objects includes panels destroyed while the PVP
		// panel was open.
		_enterShownPanels.ForEach(p => {
			if (p != null) {
				p.gameObject.SetActive(true);
			}
		});
		_enterShownPanels.ForEach(p => {
			if (p != null) {
				p.justHide = false;
			}
		});
		_enterShownPanels = null;
	}
	
	#region DOTA interface
	// exit battle and settle up
	private void ExitPVPDota (object[] data) {
		// Expects data[0] to be a MutualDotaData; battles of any other type leave this method
		// without effect.
		MutualDotaData dotaData = data[0] as MutualDotaData;
		if (dotaData.type == DotaType.PVP) {
			PVPProxy proxy = Facade.RetrieveProxy(PVPProxy.NAME) as PVPProxy;
			proxy.GetPVPInfo();
			CameraControl.instance.Change(CameraData.Type.Normal);
			
			//隆的排行榜
			if (proxy.isMaxRank) {
				// This mediator handles the note itself in its MAX_RANK_PANEL case; the flag is
				// cleared afterwards, so the rank panel opens once per flagged result.
				this.SendNotification(PVPNote.MAX_RANK_PANEL);
				proxy.isMaxRank = false;
			}
            //第一次胜利：弹出面板提示玩家分享到Facebook
            Log.Debug("proxy.isFirstWin" + proxy.isFirstWin);
            if (GameConfig.PLATFORM == LoginPlatform.Faccebook && proxy.isFirstWin)
            {
                // Cleared before the alert is shown; the share dialog opens from the alert's
                // callback, not straight away.
                proxy.isFirstWin = false;
                Pool.GetUI<Alert>("GUI_Alert", true).SetAlertInfo(OTManager.Get("share_facebook_pvp_first_win"), () =>
                {
                    FaceBookHelper.instance.ShowFacebookShare(FacebookShareType.shareDialogProperty, string.Empty, string.Empty);
                });
            }
		}
	}
	#endregion
}
