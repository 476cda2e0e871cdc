/*
 * Popup listing an enemy defence team for the current plunder target, with hero slots, player
 * level, name, power and the amount that can be plundered. The caller supplies the team through
 * UpdateDefTeam. Pressing plunder checks hero health with the server first. A successful reply
 * rebuilds HeroManager's hero health cache and drops the player's dead heroes from saved team 13.
 * It then opens the exchange popup if energy bread is below 2, or otherwise records the plunder
 * target in TreasureManager and opens the formation module. The response listener is removed on
 * reply and on dispose.
 */
using UnityEngine;
using System.Collections.Generic;
using NetProtocol;
using Basic.Managers;
using Basic.Net.Protocol;
using PureMVC.Patterns;
using PureMVC.Interfaces;
using Basic.Net;

public class TreasureDefTeamPanel : Panel {
	private UILabel  _txtAtk;
	private UILabel _txtLevel;
	private UILabel _txtName;
	private UILabel _txtCost;
	private UILabel _txtPlunder;
	private UILabel _txtServerName;
	private UISprite _imgPlayer;
	private UISprite _imgPlunderIcon;
	private UIButton _btnClose;
	private UIButton _btnPlunder;
	private Phalanx _phalax;
	private MineTeamData _teamData;
	
	protected override void _PreStart () {
		isPopup = true;
		hasMask = true;
	}
	
	protected override void _Init () {
		_InitReference ();
		_InitListener ();
	}
	
	private void _InitReference() {
		_txtAtk = UIUtil.GetChildByName<UILabel>(gameObject, "txtAtk");
        _txtLevel = UIUtil.GetChildByName<UILabel>(gameObject, "txtLevel");
        _txtName = UIUtil.GetChildByName<UILabel>(gameObject, "txtName");
        _txtCost = UIUtil.GetChildByName<UILabel>(gameObject, "txtCost");
        _txtPlunder = UIUtil.GetChildByName<UILabel>(gameObject, "txtPlunder");
        _txtServerName = UIUtil.GetChildByName<UILabel>(gameObject, "txtServerName");

        _imgPlayer = UIUtil.GetChildByName<UISprite>(gameObject, "imgPlayer");
        _imgPlunderIcon = UIUtil.GetChildByName<UISprite>(gameObject, "imgPlunderIcon");

        _btnClose = UIUtil.GetChildByName<UIButton>(gameObject, "btnClose");
        _btnPlunder = UIUtil.GetChildByName<UIButton>(gameObject, "btnPlunder");

        _phalax = UIUtil.GetChildByName<Phalanx> (gameObject, "Contain");
	}
	
	private void _InitListener() {
		Pool.GetComponent<UIEventListener>(_btnClose).onClick += _OnClickBtnClose;		
		Pool.GetComponent<UIEventListener>(Mask).onClick += _OnClickBtnClose;
		Pool.GetComponent<UIEventListener>(_btnPlunder).onClick += _OnClickBtnPlunder;
	}

	/// <summary>
	/// Must run after _Init, since it writes to the resolved widgets; heroIds must be non-null
	/// because its Length is read here.
	/// </summary>
	public void UpdateDefTeam(MineTeamData teamData) {
        _teamData = teamData;
        int count = _teamData.heroIds.Length;
        // One item slot is created per hero, and each gets a TreasureDefHeroItem that shows health
        // from the server's hp values (isMine false).
        _phalax.Reset(1, count, count);
        for (int i = 0; i < count; i++) {
            TreasureDefHeroItem defHeroItem = _phalax.items[i].AddComponent<TreasureDefHeroItem>();
            defHeroItem.UpdateHero(_teamData.heroIds[i], false);
        }
		
		PlunderTreasureData pData = TreasureManager.Instance.nowPlunderTreasure;
		_txtPlunder.text = pData.canPlunderNum.ToString();
		
		_txtLevel.text = teamData.playerLevel.ToString();
		_txtName.text = teamData.playerName;
		_txtAtk.text = teamData.power.ToString();
	
		
		// The plunder button stays hidden when every hero's current hp is 0, as decided by
		// isTeamDead.
		_btnPlunder.gameObject.SetActive(!isTeamDead());
		MineTplItem mineItem=TPLManager.instance.GetMineById(pData.cfgId);
		if (mineItem.type == 1)
		{
			_imgPlunderIcon.spriteName = "New_JL_jingbi";
		}
		else {
			_imgPlunderIcon.spriteName = "New_JL_jingyan";
		}
	}
	
	private void _OnClickBtnClose(GameObject go) {
		Audio.PlayClickOk();
        Facade.Instance.SendNotification("HIDE_TREASUREDEFTEAMPANEL");
	}

	private void _OnCheckTreasureHeroData(int errCode, CheckTreasureHeroDown down = null) {
		if (errCode == 0) {
			// The cache is cleared and refilled from this reply only, keyed as owner id plus "_"
			// plus hero template id, e.g. owner 1001 and template 5 give "1001_5".
			HeroManager.instance.TreasureHeroData.Clear();
            for (int i = 0; i < down.usedHeroList.Length; i++)
            {
				HeroManager.instance.TreasureHeroData.Add (down.usedHeroList [i].owerId + "_" + down.usedHeroList [i].heroTplId, 
					new HeroManager.UserHeroData { heroHp = down.usedHeroList [i].heroHp, heroMp = down.usedHeroList [i].heroMp, maxHp = down.usedHeroList [i].maxHp });
			}
			 List<int> idList = HeroManager.instance.GetTeamIDsFromPlayerPrefs(13);
			 if (idList.Count > 0 && HeroManager.instance.TreasureHeroData.Count > 0) {
	                // Only heroes owned by the local player whose cached hp is exactly 0 are
	                // removed. Ids with no cache entry stay in the team.
	                idList.RemoveAll(item => HeroManager.instance.TreasureHeroData.ContainsKey(PlayerManager.instance.playerId + "_" + item) && HeroManager.instance.TreasureHeroData[PlayerManager.instance.playerId + "_" + item].heroHp == 0);
	        }
	        // Saved even when nothing was removed, so the stored list matches the filtered one
	        // before the formation reads it.
	        HeroManager.instance.SaveTeamIDsFromPlayerPrefs(13,idList);

			ProtocolManager.RemoveListener<PtAction<CheckTreasureHeroDown>>(39015,_OnCheckTreasureHeroData);

			MineTreasureData mData = TreasureManager.Instance.meTreasureData;
			// Below 2 bread the plunder is not started and the exchange popup is shown instead.
			if(mData.energyBread < 2)
			{
				Facade.Instance.SendNotification("SHOW_EXCHANGEENERGYBREAD");
			}
			else{
				PlunderTreasureData pData = TreasureManager.Instance.nowPlunderTreasure;
				// These fields must be set before the formation module opens, because the fight is
				// only entered later from the onConfirm callback.
				TreasureManager.Instance.setMineId = pData.cfgId;
				TreasureManager.Instance.nowPlunderHeroList = _teamData.heroIds;
				TreasureManager.Instance.plunderPlayerId = _teamData.playerId;
				ModuleManager.instance.AddAdditionalModule (typeof(FormationModule)
					, new MutualFormation {
						type = 13,
						id = pData.cfgId,
						onConfirm = delegate
                        {
                            Facade.Instance.SendNotification("ENTER_TREASURE_FIGHT");
                        }
					});
                Facade.Instance.SendNotification("TEAM_UPDATE");
			}
		}
		else
		{
			// The listener is also removed on failure, so a later plunder click starts from a
			// clean subscription.
			ProtocolManager.RemoveListener<PtAction<CheckTreasureHeroDown>>(39015,_OnCheckTreasureHeroData);
			Debug.LogError("fail to get the treasure hero data");
		}
		
	}
	
	private void _OnClickBtnPlunder(GameObject go) {
		// Removing before adding ensures repeated clicks leave exactly one subscription to the
		// 39015 reply.
		ProtocolManager.RemoveListener<PtAction<CheckTreasureHeroDown>>(39015, _OnCheckTreasureHeroData);
		ProtocolManager.AddListener<PtAction<CheckTreasureHeroDown>>(39015, _OnCheckTreasureHeroData);
		ProtocolManager.Send (39015, null);
	}
	
	/// <summary>
	/// Returns true when every hero has hp 0, and also when heroIds is null or empty.
	/// </summary>
	private bool isTeamDead(){
		bool isDead = true;
        if (_teamData.heroIds != null) {
            for (int i = 0; i < _teamData.heroIds.Length; i++) {
                if (_teamData.heroIds[i].heroCurrentHp != 0) isDead = false;
            }
        }
		return isDead;
	}
	
	protected override void _Dispose () {
		Pool.GetComponent<UIEventListener>(_btnClose).onClick -= _OnClickBtnClose;
		Pool.GetComponent<UIEventListener>(_btnPlunder).onClick -= _OnClickBtnPlunder;
		Pool.GetComponent<UIEventListener>(Mask).onClick -= _OnClickBtnClose;
		// Drops a still-pending reply handler if the panel closes before the server answers.
		ProtocolManager.RemoveListener<PtAction<CheckTreasureHeroDown>>(39015, _OnCheckTreasureHeroData);
	}
}
