/*
 * Shows a popup listing one or more recorded fights and lets the player page through them. From
 * the selected record it starts, restarts or leaves a DotaModule battle. Data can arrive through
 * UpdateContent before or after _Init, and whichever comes second calls _UpdateContent. That
 * method picks the button set by whether the replay has ended and builds one FightRecordTeamItem
 * per record. Swiping the record group updates _index through the center-on-child callback, and
 * that index drives both the page dots and _UpdateMutualData, which rebuilds the hero lists on the
 * shared MutualDotaData before it is handed to DotaModule.
 */
using UnityEngine;
using PureMVC.Patterns;
using System.Collections.Generic;
using Basic.Managers;

/// <summary>
/// 战斗记录面板
/// </summary>
public class FightRecordPanel : Panel
{

    // Reference
    private UILabel _txtTitle;
    private UIButton _btnWatch;
    private UIButton _btnExit;
    private UIButton _btnReplay;
    private UIButton _btnStatistics;
    private UIButton _btnClose;
    private Transform _barTitle;

    private AsynPhalanx _phxGroup;
    private AsynPhalanx _phxPages;

    private UICenterOnChild _uiCenterOnChild;

    // Data
    private MutualDotaData _data;
    /// <summary>
    /// True once the replay has finished: the panel then keeps replay, statistics and exit, and
    /// otherwise keeps watch and close.
    /// </summary>
    private bool _isReplayEnd;
    /// <summary>
    /// Set at the end of _Init, and UpdateContent checks it to defer rendering until the references
    /// exist.
    /// </summary>
    private bool _isInitedComplete;

    /// <summary>
    /// Index of the record centered in _phxGroup, starting at 0 and changed only by
    /// _OnMoveFinished; it selects the lit page dot and the record that gets played.
    /// </summary>
    private int _index = 0;

    #region implement abstract interface from Panel
    protected override void _PreStart()
    {
        isPopup = true;
        hasMask = true;
    }

    /// <summary>
    /// References are resolved before listeners are attached because _InitListener reads the
    /// buttons and _uiCenterOnChild; data already given through UpdateContent is rendered here.
    /// </summary>
    protected override void _Init()
    {
        _InitReference();
        _InitListener();
        _isInitedComplete = true;
        if (_data != null)
        {
            _UpdateContent();
        }
    }

    #endregion

    /// <summary>
    /// Stores the record set and mode, and if _Init has not run yet, rendering waits for it.
    /// </summary>
    public void UpdateContent(MutualDotaData data, bool isReplayEnd)
    {
        _data = data;
        _isReplayEnd = isReplayEnd;
        if (_isInitedComplete)
        {
            _UpdateContent();
        }
    }

    private void _UpdateContent()
    {
        if (_isReplayEnd)
        {
            _btnWatch.gameObject.SetActive(false);
            _btnClose.gameObject.SetActive(false);
        }
        else
        {
            _btnReplay.gameObject.SetActive(false);
            _btnStatistics.gameObject.SetActive(false);
            _btnExit.gameObject.SetActive(false);
        }

        MatchData[] fightRecords;
        // 新旧接口兼容处理
        if (_data.replayDatas == null)
        {
            // Data that carries only a single replayData is wrapped into a one-item list, so
            // replayDatas is non-null from here on and both forms are handled as a list.
            _data.replayDatas = new List<MatchData> { _data.replayData };
        }
        fightRecords = _data.replayDatas.ToArray();

        // One FightRecordTeamItem per record, each filled through its data setter.
        _phxGroup.Build<FightRecordTeamItem, MatchData>(1, fightRecords.Length, fightRecords);

        // 有至少两次战斗记录，才可显示左右滑动提示
        if (fightRecords.Length > 1)
        {
            // One dot per record; for example three records give three dots, with the dot at
            // _index white and the other two gray.
            _phxPages.Build<AsynPhalanxItem, object>(1, fightRecords.Length, fightRecords);
            _phxPages.AlignMiddle();

            // 设置当前页
            for (int i = 0; i < _phxPages.items.Count; i++)
            {
                if (i == _index)
                {
                    _phxPages.items[i].GetComponent<UISprite>().color = Color.white;
                }
                else
                {
                    _phxPages.items[i].GetComponent<UISprite>().color = UIUtil.GrayColor;
                }
            }
        }
        else
        {
            // A single record needs no paging, so the dots are hidden.
            _phxPages.gameObject.SetActive(false);
        }
    }

    #region initial
    private void _InitReference()
    {
        _txtTitle = UIUtil.GetChildByName<UILabel>(gameObject, "txtTitle");
        _btnWatch = UIUtil.GetChildByName<UIButton>(gameObject, "btnWatch");
        _btnExit = UIUtil.GetChildByName<UIButton>(gameObject, "btnExit");
        _btnReplay = UIUtil.GetChildByName<UIButton>(gameObject, "btnReplay");
        _btnStatistics = UIUtil.GetChildByName<UIButton>(gameObject, "btnStatistics");
        _btnClose = UIUtil.GetChildByName<UIButton>(gameObject, "btnClose");
        _barTitle = UIUtil.GetChildByName<Transform>(gameObject, "barTitle");
        // The true argument includes inactive children, so both phalanxes are found even while
        // hidden.
        AsynPhalanx[] phalanxs = gameObject.GetComponentsInChildren<AsynPhalanx>(true);
        _phxGroup = UIUtil.GetComponentByName<AsynPhalanx>(phalanxs, "phxGroup");
        _phxPages = UIUtil.GetComponentByName<AsynPhalanx>(phalanxs, "phxPages");

        // Centering sits on the record group itself, and its move-finished event is what tracks
        // the selected record.
        _uiCenterOnChild = _phxGroup.GetComponent<UICenterOnChild>();

    }

    private void _InitListener()
    {
        Pool.GetComponent<UIEventListener>(_btnWatch).onClick += _OnClickBtnWatch;
        Pool.GetComponent<UIEventListener>(_btnExit).onClick += _OnClickBtnExit;
        Pool.GetComponent<UIEventListener>(_btnReplay).onClick += _OnClickBtnReplay;
        Pool.GetComponent<UIEventListener>(_btnStatistics).onClick += _OnClickBtnStatistics;
        Pool.GetComponent<UIEventListener>(_btnClose).onClick += _OnClickBtnClose;

        _uiCenterOnChild.onMoveFinished += _OnMoveFinished;
    }
    #endregion

    private void _OnMoveFinished()
    {
        // IndexOf yields -1 when the centered object is not one of the items, and the clamp turns
        // that into 0; it also bounds the upper end, so with 3 records the result is 0, 1 or 2.
        _index = Mathf.Clamp(_phxGroup.items.IndexOf(_uiCenterOnChild.centeredObject), 0, _phxGroup.items.Count - 1);

        // Same dot highlighting as in _UpdateContent, reapplied for the new index.
        for (int i = 0; i < _phxPages.items.Count; i++)
        {
            if (i == _index)
            {
                _phxPages.items[i].GetComponent<UISprite>().color = Color.white;
            }
            else
            {
                _phxPages.items[i].GetComponent<UISprite>().color = UIUtil.GrayColor;
            }
        }
    }

    private void _OnClickBtnWatch(GameObject go)
    {
        Audio.PlayClickOk();

        // Must run before the module is added, since DotaModule receives _data carrying the heroes
        // of the selected record.
        _UpdateMutualData();

        // 关闭
        Pool.Recycle(gameObject);
        // 添加DotaModule
        ModuleManager.instance.AddAdditionalModule(typeof (DotaModule), _data);

        // 隐藏聊天窗口
        Facade.Instance.SendNotification("HIDE_CHAT_PANEL");
    }

    private void _OnClickBtnExit(GameObject go)
    {
        Audio.PlayClickOk();

		// 清理Dota UI
		Facade.Instance.SendNotification("DOTA_CLEAR_UI");
        // 清理dota module
        ModuleManager.instance.RemoveAdditionalModule(typeof(DotaModule));
        // 显示外部模块
        Facade.Instance.SendNotification("EXTERNAL_EXIT_DOTA", new object[] { _data, false });

        Pool.Recycle(gameObject);
    }

    /// <summary>
    /// Restarts the battle by removing the running DotaModule and adding a new one with data
    /// rebuilt for the record at _index, which may differ from the one just played.
    /// </summary>
    private void _OnClickBtnReplay(GameObject go)
    {
		// 清理Dota UI
		Facade.Instance.SendNotification("DOTA_CLEAR_UI");
        // 清理战斗场景
        ModuleManager.instance.RemoveAdditionalModule(typeof(DotaModule));

        // Placed after the old module is removed and before the new one is added, so the new
        // module starts from the selected record.
        _UpdateMutualData();

        // 关闭
        Pool.Recycle(gameObject);
        // 添加DotaModule
        ModuleManager.instance.AddAdditionalModule(typeof(DotaModule), _data);
    }
    
    private void _OnClickBtnStatistics(GameObject go)
    {
        Audio.PlayClickOk();
        // Unlike the other buttons, this one leaves the panel in place.
        Pool.GetUI<DotaStatistics>("GUI_DotaDataUI", true);
    }

    private void _OnClickBtnClose(GameObject go)
    {
        Pool.Recycle(gameObject);
        Audio.PlayClickClose();
    }

    /// <summary>
    /// Copies the record at _index into replayData and random, then fills dotaMyData and
    /// dotaOppData with cloned HeroData, each carrying the hero's dynamic data and its equipment
    /// dynamic data placed at each entry's positionIndex.
    /// </summary>
    private void _UpdateMutualData()
    {
        // 新旧接口兼容处理
        if (_data.replayDatas != null)
        {
            _data.replayData = _data.replayDatas[_index];
            _data.random = _data.replayDatas[_index].random;
        }

        // With useMyPerspective the attacker team becomes dotaMyData and the defender team the
        // opponent, and otherwise the roles are swapped; either way every hero on my side gets
        // ownerID set to the attacker's ID.
        if (_data.useMyPerspective)
        {
            // The array is copied into a List because ConvertAll is a List<T> instance method.
            _data.dotaMyData = new List<HeroDynamicData>(_data.replayData.dotaAtkData).ConvertAll(
                d =>
                {
                    HeroData hd = HeroManager.instance.GetHeroDataClone(d.tplID);
                    hd.dynamicData = d;
                    d.BuildEquipDynamicData(hd).ForEach(de =>
                    {
                        hd.equips[de.positionIndex].dynamicData = de;
                    });
                    d.ownerID = _data.replayData.atkerID;
                    return hd;
                });

            // Opponents are stored as a list of teams, and here it holds exactly one team.
            _data.dotaOppData = new List<List<HeroData>>();
            _data.dotaOppData.Add(new List<HeroDynamicData>(_data.replayData.dotaDfsData).ConvertAll(
                d =>
                {
                    HeroData hd = HeroManager.instance.GetHeroDataClone(d.tplID);
                    hd.dynamicData = d;
                    d.BuildEquipDynamicData(hd).ForEach(de =>
                    {
                        hd.equips[de.positionIndex].dynamicData = de;
                    });
                    return hd;
                }));
        }
        else
        {
            _data.dotaMyData = new List<HeroDynamicData>(_data.replayData.dotaDfsData).ConvertAll(
                d =>
                {
                    HeroData hd = HeroManager.instance.GetHeroDataClone(d.tplID);
                    hd.dynamicData = d;
                    d.BuildEquipDynamicData(hd).ForEach(de =>
                    {
                        hd.equips[de.positionIndex].dynamicData = de;
                    });
                    d.ownerID = _data.replayData.atkerID;
                    return hd;
                });

            _data.dotaOppData = new List<List<HeroData>>();
            _data.dotaOppData.Add(new List<HeroDynamicData>(_data.replayData.dotaAtkData).ConvertAll(
                d =>
                {
                    HeroData hd = HeroManager.instance.GetHeroDataClone(d.tplID);
                    hd.dynamicData = d;
                    d.BuildEquipDynamicData(hd).ForEach(de =>
                    {
                        hd.equips[de.positionIndex].dynamicData = de;
                    });
                    return hd;
                }));
        }
    }

    protected override void _Dispose()
    {
        // Detaches the same handlers _InitListener added, so initializing the pooled panel again
        // does not attach them twice.
        Pool.GetComponent<UIEventListener>(_btnWatch).onClick -= _OnClickBtnWatch;
        Pool.GetComponent<UIEventListener>(_btnExit).onClick -= _OnClickBtnExit;
        Pool.GetComponent<UIEventListener>(_btnReplay).onClick -= _OnClickBtnReplay;
        Pool.GetComponent<UIEventListener>(_btnStatistics).onClick -= _OnClickBtnStatistics;
        Pool.GetComponent<UIEventListener>(_btnClose).onClick -= _OnClickBtnClose;

        _uiCenterOnChild.onMoveFinished -= _OnMoveFinished;

    }

}
