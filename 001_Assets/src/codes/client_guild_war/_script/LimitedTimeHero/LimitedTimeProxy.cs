/*
 * Listens for server message 40001 while registered. A successful reply opens or refreshes the
 * hero panel by notification, sets a flag and dispatches a red point event.
 */
using PureMVC.Patterns;
using PureMVC.Interfaces;
using Basic;
using Basic.Managers;
using Basic.Net.Protocol;
using NetProtocol;


public class LimitedTimeProxy : Proxy
{
	public static string NAME = "LimitedTimeProxy";

	public LimitedTimeProxy():base(NAME)
	{
		
	}

	public override void OnRegister()
	{
		ProtocolManager.AddListener<PtAction<PlayerMsgOfLimitedTimeDown>>(40001,_OnGetPlayerMsgOfLimitedTimeComplete);

	}

	public override void OnRemove()
	{
		ProtocolManager.RemoveListener<PtAction<PlayerMsgOfLimitedTimeDown>>(40001,_OnGetPlayerMsgOfLimitedTimeComplete);

	}

	private void _OnGetPlayerMsgOfLimitedTimeComplete(int errCode, PlayerMsgOfLimitedTimeDown down)
	{
		if(errCode == 0)
		{
			SendNotification(LimitedTimeNotes.SHOW_LIMITED_TIME_HERO_PANEL,down);		
            // The flag is true when no free time is left, e.g. freeLeftTime 0 or -5, and false for
            // any positive value.
            if (down.freeLeftTime <= 0)
                GetDataOnce.login_limited_hero = true;
            else
                GetDataOnce.login_limited_hero = false;
			
			//红点更新
			EventManager.instance.DispatchEvent(PlayerManager.instance,LimitedTimeNotes.UPDATE_LIMITED_RED_POINT);
		}
		else
		{
			// A nonzero error code only logs, with no notification or flag change.
			UnityEngine.Debug.Log("40001 errCode : " + errCode);
		}
	}


}
