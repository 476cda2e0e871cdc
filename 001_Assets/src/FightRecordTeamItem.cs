/*
 * Renders one fight record as two team blocks, the attacker under trsTeam1 and the defender under
 * trsTeam2, filled by the same lookup code under each block. Assigning data calls _UpdateContent,
 * which resolves child references on first use. It then fills names, levels, icons, frames and win
 * or fail marks from the MatchData, and finally each team's hero photos.
 */
using UnityEngine;
using Basic.Managers;

/// <summary>
/// 战斗记录一战-队伍，使用相同的代码构造两个队伍
/// </summary>
public class FightRecordTeamItem : MonoBehaviour, IAsynPhalanxItem<MatchData>
{
	//membership
	private MatchData _data;

	//reference
	Transform _trsTeam1;
	Transform _trsTeam2;
	UILabel _txtLevel_1;
	UILabel _txtName_1;
	UISprite _imgIsWin_1;
	UISprite _imgPlayerIcon_1;
	UISprite _imgFrame_1;
	UILabel _txtFightResult_1;
	
	Phalanx _phxTeam_1;
	
	UILabel _txtLevel_2;
	UILabel _txtName_2;
	UISprite _imgIsWin_2;
	UISprite _imgPlayerIcon_2;
	UISprite _imgFrame_2;
	UILabel _txtFightResult_2;
	
	Phalanx _phxTeam_2;
	
	/// <summary>
	/// Supplies the WIN and FAIL colors used for the defender's result text.
	/// </summary>
	GUI_REFERENCES _uiRef;
	/// <summary>
	/// Guards _InitReference so the child lookups run only on the first data assignment.
	/// </summary>
	bool _isInitedReference = false;


	public MatchData data
	{
		get { return _data; }
		// Setting data is what triggers the redraw, so references are resolved lazily inside it
		// rather than earlier.
		set { _data = value; _UpdateContent(); }
	}

	private void _UpdateContent()
	{
		_InitReference();
		
		string tex1 = OTManager.Get("dota_fight_victory");
		string tex2 = OTManager.Get("dota_fight_fail");
		
		Color winColor = _uiRef.GetColorByKey("WIN");
		Color failColor = _uiRef.GetColorByKey("FAIL");
	
		_txtName_1.text = _data.atkerName;
		_txtLevel_1.text = _data.atkerLevel.ToString();
		_imgPlayerIcon_1.spriteName = _data.atkerIcon.ToString();
		_imgFrame_1.spriteName = ItemManager.instance.GetIconFromId(_data.atkerFrame);
		// Exactly one side shows as winner because team 2 uses the negated flag; for example
		// isAtkerWin true gives pt_shengli and the victory text on team 1, and pt_shibai and the
		// fail text on team 2.
		_imgIsWin_1.spriteName = _data.isAtkerWin ? "pt_shengli" : "pt_shibai";
		_txtFightResult_1.text = _data.isAtkerWin ? tex1 : tex2;
	
		_UpdateHeroPhoto(_data.dotaAtkData, _phxTeam_1);
	
		_txtName_2.text = _data.dfserName;
		_txtLevel_2.text = _data.dfserLevel.ToString();
		_imgPlayerIcon_2.spriteName = _data.dfserIcon.ToString();
		_imgFrame_2.spriteName = ItemManager.instance.GetIconFromId(_data.dfserFrame);
		_imgIsWin_2.spriteName = !_data.isAtkerWin ? "pt_shengli" : "pt_shibai";
		_txtFightResult_2.text = _data.isAtkerWin ? tex2 : tex1;
		_txtFightResult_2.color = _data.isAtkerWin ? failColor : winColor;
	
		_UpdateHeroPhoto(_data.dotaDfsData, _phxTeam_2);
	}
	
	
	private void _UpdateHeroPhoto(HeroDynamicData[] teamData, Phalanx phalanx)
	{
		// A null team leaves the phalanx untouched, so it keeps whatever photos it showed before.
		if (teamData != null)
		{
			// Reset is given the team size so that the loop below can index items 0 through
			// Length-1.
			phalanx.Reset(1, teamData.Length, teamData.Length);
			
			for (int i = 0; i < teamData.Length; i++)
			{
				Pool.GetComponent<HeroPhoto>(phalanx.items[i]).UpdateContent(teamData[i], false, 0);
			}
		}
	}

	#region initRef
	private void _InitReference()
	{
		if (!_isInitedReference)
		{
			// Both blocks use the same child names, so each lookup is scoped to its team transform
			// to tell them apart.
			_trsTeam1 = UIUtil.GetChildByName<Transform>(gameObject, "trsTeam1");
			_trsTeam2 = UIUtil.GetChildByName<Transform>(gameObject, "trsTeam2");
			
			_txtLevel_1 = UIUtil.GetChildByName<UILabel>(_trsTeam1.gameObject, "txtPlayerLevel");
			_txtName_1 = UIUtil.GetChildByName<UILabel>(_trsTeam1.gameObject, "txtPlayerName");
			_imgIsWin_1 = UIUtil.GetChildByName<UISprite>(_trsTeam1.gameObject, "imgIsWin");
			_imgPlayerIcon_1 = UIUtil.GetChildByName<UISprite>(_trsTeam1.gameObject, "imgPlayerIcon");
			_imgFrame_1 = UIUtil.GetChildByName<UISprite>(_trsTeam1.gameObject, "imgFrame");
			_phxTeam_1 = UIUtil.GetChildByName<Phalanx>(_trsTeam1.gameObject, "phxTeam");
			_txtFightResult_1 = UIUtil.GetChildByName<UILabel>(_trsTeam1.gameObject, "txtFightResult");
			
			_txtLevel_2 = UIUtil.GetChildByName<UILabel>(_trsTeam2.gameObject, "txtPlayerLevel");
			_txtName_2 = UIUtil.GetChildByName<UILabel>(_trsTeam2.gameObject, "txtPlayerName");
			_imgIsWin_2 = UIUtil.GetChildByName<UISprite>(_trsTeam2.gameObject, "imgIsWin");
			_imgPlayerIcon_2 = UIUtil.GetChildByName<UISprite>(_trsTeam2.gameObject, "imgPlayerIcon");
			_imgFrame_2 = UIUtil.GetChildByName<UISprite>(_trsTeam2.gameObject, "imgFrame");
			_phxTeam_2 = UIUtil.GetChildByName<Phalanx>(_trsTeam2.gameObject, "phxTeam");
			_txtFightResult_2 = UIUtil.GetChildByName<UILabel>(_trsTeam2.gameObject, "txtFightResult");
			
			_uiRef = GetComponent<GUI_REFERENCES>();
			
			_isInitedReference = true;
		}
	}
	#endregion
		
}
