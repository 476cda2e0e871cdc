/*
 * Result panel for a two-player fight, with buttons to watch again, view statistics and exit a
 * replay. GetRewardFightData fills the names, levels, icons, win or lose sprites and both hero
 * rows from a MutualDotaData. It also keeps that data in _data, which the button handlers later
 * pass to DotaModule or send with EXTERNAL_EXIT_DOTA. Widget accessors read from a
 * Layout_AgainPanel on the same GameObject, found once and cached. Click handlers are attached in
 * _Init and detached in _Dispose.
 */
using UnityEngine;
using System.Collections.Generic;

public class AgainPanel : Panel
{

    private Layout_AgainPanel _mLayout;
    private MutualDotaData _data;

    private Layout_AgainPanel _layout
    {
        get
        {
            if (_mLayout == null)
            {
                _mLayout = GetComponent<Layout_AgainPanel>();
            }
            return _mLayout;
        }
    }

    public UIButton close
    {
        get
        {
            return _layout.close;
        }
    }
    public UIButton again
    {
        get
        {
            return _layout.again;
        }
    }

    public UIButton btnLookAgain
    {
        get
        {
            return _layout.btnLookAgain;
        }
    }

    public UIButton btnFightDataRecord
    {
        get
        {
            return _layout.btnFightDataRecord;
        }
    }
    public UIButton btnExitReplay
    {
        get
        {
            return _layout.btnExitReplay;
        }
    }

    public UILabel name1
    {
        get
        {
            return _layout.name1;
        }
    }
    public UILabel level1
    {
        get
        {
            return _layout.level1;
        }
    }

    public UISprite imgItem1
    {
        get
        {
            return _layout.imgItem1;
        }
    }
    public UISprite winOrLose1
    {
        get
        {
            return _layout.winOrLose1;
        }
    }
    public UILabel name2
    {
        get
        {
            return _layout.name2;
        }
    }
    public UILabel level2
    {
        get
        {
            return _layout.level2;
        }
    }

    public UISprite imgItem2
    {
        get
        {
            return _layout.imgItem2;
        }
    }


    public UISprite winOrLose2
    {
        get
        {
            return _layout.winOrLose2;
        }
    }

    public Phalanx ph1
    {
        get
        {
            return _layout.ph1;
        }
    }

    public Phalanx ph2
    {
        get
        {
            return _layout.ph2;
        }
    }

    public string victorySpriteName
    {
        get
        {
            return _layout.victorySpriteName;
        }
    }

    public string failedSpriteName
    {
        get
        {
            return _layout.failedSpriteName;
        }
    }

    public GameObject goParent1
    {
        get
        {
            return _layout.goParent1;
        }
    }

    public GameObject goParent2
    {
        get
        {
            return _layout.goParent2;
        }
    }
    /// <summary>
    /// Looked up from the global facade on every access rather than cached.
    /// </summary>
    public ChatProxy proxy
    {
        get
        {
            return (PureMVC.Patterns.Facade.Instance.RetrieveProxy(ChatProxy.NAME)) as ChatProxy;
        }
    }

    protected override void _Init()
    {
        // Each handler added here is removed with the same target in _Dispose, so the two blocks
        // must list the same buttons.
        Pool.GetComponent<UIEventListener>(close.gameObject).onClick += _OnClickClose;
        Pool.GetComponent<UIEventListener>(again.gameObject).onClick += _OnClickAgain;
        Pool.GetComponent<UIEventListener>(btnLookAgain.gameObject).onClick += _OnClickLookAgain;
        Pool.GetComponent<UIEventListener>(btnFightDataRecord.gameObject).onClick += _OnClickFightRecord;
        Pool.GetComponent<UIEventListener>(btnExitReplay.gameObject).onClick += _OnClickExitReplay;
    }

    protected override void _Dispose()
    {
        Pool.GetComponent<UIEventListener>(close.gameObject).onClick -= _OnClickClose;
        Pool.GetComponent<UIEventListener>(again.gameObject).onClick -= _OnClickAgain;
        Pool.GetComponent<UIEventListener>(btnLookAgain.gameObject).onClick -= _OnClickLookAgain;
        Pool.GetComponent<UIEventListener>(btnFightDataRecord.gameObject).onClick -= _OnClickFightRecord;
        Pool.GetComponent<UIEventListener>(btnExitReplay.gameObject).onClick -= _OnClickExitReplay;
    }

    void _OnClickExitReplay(GameObject go)
    {
        Audio.PlayClickOk();

        // Clears the fight UI and removes DotaModule before announcing the exit; ChatMediator
        // receives the object[] and resets the camera when _data is a replay.
        PureMVC.Patterns.Facade.Instance.SendNotification("DOTA_CLEAR_UI");

        Basic.Managers.ModuleManager.instance.RemoveAdditionalModule(typeof(DotaModule));
        PureMVC.Patterns.Facade.Instance.SendNotification("EXTERNAL_EXIT_DOTA", new object[] { _data,false });
    }

    void _OnClickFightRecord(GameObject go)
    {
        Audio.PlayClickOk();
		var childPanel = Pool.GetUI<DotaStatistics>("GUI_DotaDataUI",true);
    }

    void _OnClickLookAgain(GameObject go)
    {
        PureMVC.Patterns.Facade.Instance.SendNotification("DOTA_CLEAR_UI");

        // The removal comes before the add, so the module is started again with the same _data.
        Basic.Managers.ModuleManager.instance.RemoveAdditionalModule(typeof(DotaModule));

        Basic.Managers.ModuleManager.instance.AddAdditionalModule(typeof(DotaModule), _data);
    }

    void _OnClickAgain(GameObject go)
    {
        Audio.PlayClickOk();

        // Unlike the look-again handler, this one adds DotaModule without clearing the UI or
        // removing a running module first.
        Basic.Managers.ModuleManager.instance.AddAdditionalModule(typeof(DotaModule), _data);
    }

    void _OnClickClose(GameObject go)
    {
        // Only plays the close sound.
        Audio.PlayClickClose();
    }

    public void GetRewardFightData(MutualDotaData data, bool isFightEnd = false)
    {
        Debug.Log("GetRewardFightData"+isFightEnd);
        // Exactly one parent is shown: isFightEnd false shows goParent1 and hides goParent2, and
        // true does the reverse.
        goParent1.SetActive(!isFightEnd);
        goParent2.SetActive(isFightEnd);
        
        // With null data only the parents switch, and _data keeps whatever it held before, which
        // the buttons then use.
        if (data != null)
        {
            Debug.Log("md != null");
            _data = data;
            name1.text = _data.playerName1;
            level1.text = _data.playerlevel1.ToString();
            imgItem1.spriteName = _data.playerIcon1.ToString();
            // Side 1 gets the victory sprite when isAttkerWin is true and side 2 gets the failed
            // one; when it is false the sprites swap.
            winOrLose1.spriteName = (_data.isAttkerWin) ? victorySpriteName : failedSpriteName;

            name2.text = _data.playerName2;
            level2.text = _data.playerlevel2.ToString();
            imgItem2.spriteName = _data.playerIcon2.ToString();
            winOrLose2.spriteName = (_data.isAttkerWin) ? failedSpriteName : victorySpriteName;

            _UpdateTeam(_data.dotaMyData, ph1);
            // The opponent row shows only the first entry of dotaOppData.
            _UpdateTeam(_data.dotaOppData[0], ph2);
        }
    }

    void _UpdateTeam(List<HeroData> teamData, Phalanx phalanx)
    {
        // A null team leaves the phalanx as it was.
        if (teamData != null)
        {
            // Resets the phalanx with the team size before filling it; a three-hero team calls
            // Reset(1, 3, 3) and fills items 0 to 2.
            phalanx.Reset(1, teamData.Count, teamData.Count);
            for (var i = 0; i < teamData.Count; ++i)
            {
                Pool.GetComponent<HeroPhoto>(phalanx.items[i]).UpdateContent(teamData[i]);
            }
        }
    }
}
