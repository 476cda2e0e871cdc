/*
 * Exposes a panel's close, help and records buttons plus an AsynPhalanx field, and declares no
 * methods.
 */
using UnityEngine;
using ClientServerCommon;

public class Layout_TeamBattleEntryPanel : Layout_Panel
{
	public UIButton btnClose;
	public UIButton btnHelp;
	public UIButton btnRecords;
	public AsynPhalanx phxTeamBattles;
	
}
