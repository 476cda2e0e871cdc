/*
 * Shows one team occupying a mine in a popup: the owner's level, name and power, one hero slot per
 * team member, the mine's resource icon and an output figure computed from the mine template and
 * the team's power. UpdateMineTeam has to run before the reset button is used, because the reset
 * handler reads the mine and team it stores. Resetting copies the team's hero template ids into
 * TreasureManager and opens the formation module. Closing, by button or by clicking the mask, only
 * sends a hide notification.
 */
using Basic.Managers;
using PureMVC.Patterns;
using UnityEngine;
using NetProtocol;

public class TreasureMineTeamPanel : Panel
{
    #region 界面对象
    //闯关前总战力
    private UILabel _txtAtk;
    private UILabel _txtLevel;
    private UILabel _txtName;
    private UILabel _txtProduct;
    //玩家头像
    private UISprite _imgPlayer;
    //资源类型
    private UISprite _imgResIcon;
    //关闭
    private UIButton _btnClose;
    //重置队伍
    private UIButton _btnReset;
    //阵营
    private Phalanx _phalax;
    #endregion
    //矿数据
    private MineData _mineData;
    //队伍数据
    private MineTeamData _teamData;

    /// <summary>
    /// Divisor that scales the template's integer speed values down to fractional rates in the
    /// output formula of UpdateMineTeam.
    /// </summary>
    private float _baseNumber = 100000.0f;
    
    public TreasureMineTeamPanel()
    {
    }

    protected override void _PreStart()
    {
        isPopup = true;
        hasMask = true;
    }

    protected override void _Init()
    {
        _InitReference();
        // Must follow _InitReference, since the listeners attach to the buttons found there.
        _InitListener();
    }

    private void _InitReference()
    {
        _txtAtk = UIUtil.GetChildByName<UILabel>(gameObject, "txtAtk");
        _txtLevel = UIUtil.GetChildByName<UILabel>(gameObject, "txtLevel");
        _txtName = UIUtil.GetChildByName<UILabel>(gameObject, "txtName");
        _txtProduct = UIUtil.GetChildByName<UILabel>(gameObject, "txtProduct");
        _imgPlayer = UIUtil.GetChildByName<UISprite>(gameObject, "imgPlayer");
        _imgResIcon = UIUtil.GetChildByName<UISprite>(gameObject, "imgResIcon");
        _btnClose = UIUtil.GetChildByName<UIButton>(gameObject, "btnClose");
        _btnReset = UIUtil.GetChildByName<UIButton>(gameObject, "btnReset");
        _phalax = UIUtil.GetChildByName<Phalanx>(gameObject, "Contain");
    }

    private void _InitListener()
    {
        Pool.GetComponent<UIEventListener>(_btnClose).onClick += _OnClickBtnClose;
        // Clicking the mask behind the popup closes it the same way as the close button.
        Pool.GetComponent<UIEventListener>(Mask).onClick += _OnClickBtnClose;
        Pool.GetComponent<UIEventListener>(_btnReset).onClick += _OnClickBtnReset;
    }

    private void _OnClickBtnClose(GameObject go)
    {
        Audio.PlayClickOk();
        Facade.Instance.SendNotification("HIDE_TREASURE_MINETEAMPANEL");
    }

    private void _OnClickBtnReset(GameObject go)
    {
		// Both lists are cleared and refilled from the stored team in slot order, so they start
		// out identical. _teamData and _mineData come from UpdateMineTeam, which must have run
		// first.
		TreasureManager.Instance.mineHerosList.Clear ();
		TreasureManager.Instance.oldMineHeros.Clear ();
		for (int i = 0; i < _teamData.heroIds.Length; i++)
		{
			TreasureManager.Instance.mineHerosList.Add(_teamData.heroIds[i].heroTplId);
			TreasureManager.Instance.oldMineHeros.Add (_teamData.heroIds [i].heroTplId);
		}
		TreasureManager.Instance.isMine = false;
		TreasureManager.Instance.resetMineId =_mineData.id;
		ModuleManager.instance.AddAdditionalModule(typeof (FormationModule), new MutualFormation() { type = 12});
		Facade.Instance.SendNotification("TEAM_UPDATE");
    }

    public void UpdateMineTeam(MineData mineData, MineTeamData teamData, bool justCheck)
    {
        _mineData = mineData;
        _teamData = teamData;
        int teamAmount = _teamData.heroIds.Length;
        // True when the team belongs to the local player; each hero item receives this flag.
        bool isMine = _teamData.playerId == PlayerManager.me.playerId;
        // The phalanx is sized from the hero count so that items has an entry for every hero index
        // read below.
        _phalax.Reset(1, teamAmount, teamAmount);
        for (int i = 0; i < teamAmount; i++)
        {
            TreasureDefHeroItem item = _phalax.items[i].AddComponent<TreasureDefHeroItem>();
            item.UpdateHero(_teamData.heroIds[i], true, isMine);
        }
        MineTplItem mineTplItem = TPLManager.instance.GetMineById(_mineData.cfgId);
        // Output is speed[0] / 100000 + power * speed[1] / 100000. Example: speed[0] = 500000,
        // speed[1] = 200, power = 10000 gives 5 + 10000 * 0.002 = 25. The int cast truncates, so
        // 25.9 would show as 25.
        float product = mineTplItem.mainResSpeed[0] / _baseNumber + (teamData.power * (mineTplItem.mainResSpeed[1] / _baseNumber));
        _txtProduct.text = ((int)(product)).ToString();
        _txtLevel.text = teamData.playerLevel.ToString();
        _txtName.text = teamData.playerName;
        _txtAtk.text = teamData.power.ToString();
        // Mine type 1 gets one resource sprite; every other type gets the other.
        if (mineTplItem.type == 1)
        {
            _imgResIcon.spriteName = "New_JL_jingbi";
        }
        else
        {
            _imgResIcon.spriteName = "New_JL_jingyan";
        }
        // The button is only ever hidden here and never re-shown, so after one call with justCheck
        // it stays hidden for later calls on this panel.
        if (justCheck)
        {
            _btnReset.gameObject.SetActive(false);
        }

    }

    protected override void _Dispose()
    {
        Pool.GetComponent<UIEventListener>(_btnClose).onClick -= _OnClickBtnClose;
        Pool.GetComponent<UIEventListener>(_btnReset).onClick -= _OnClickBtnReset;
        Pool.GetComponent<UIEventListener>(Mask).onClick -= _OnClickBtnClose;
    }

}
