/*
 * Main treasure screen: a centered, swipeable row of TreasureItem cards (the starting entry, the
 * player's own mines and an optional plunder card), mirrored by a row of icons, plus an
 * energy-bread counter and arrow buttons. _itemDatas is the single source of truth: every change
 * rebuilds both the AsynPhalanx cards and the PhalanxBox icons from it, then onMoveFinished sets
 * the title, highlights the icon at the centered index and shows or hides the arrows. Own mines
 * are inserted at the front and the plunder card just before the last entry. A TreasureManager
 * event drives the cloud and magnifier effect, which ends in a hint chosen by the plundered mine's
 * type.
 */
using System.Collections;
using System.Collections.Generic;
using Basic.Managers;
using PureMVC.Patterns;
using UnityEngine;
using System;
using NetProtocol;

public class TreasurePanel : Panel
{
    #region 界面对象
    //向左按钮
    private UIButton _btnLeft;
    //向右按钮
    private UIButton _btnRight;
    //战报按钮
    private UIButton _btnRecord;
    //规则按钮
    private UIButton _btnRule;
    //返回按钮
    private UIButton _btnBack;

    //在建矿数标题
    private UILabel _txtBreadNum;

    private UISprite _redPointIcon;
    //矿阵营
    private AsynPhalanx _asynPhalanx;
    //界面图标阵营
    private PhalanxBox _phalanx;
    private GameObject _breadObj;
    private GameObject _breadTipsPanel;
    #endregion
    /// <summary>
    /// Index of the card to center. Each arrow click recomputes it from the currently centered
    /// object rather than trusting the stored value.
    /// </summary>
    private int _centerIndex;
    private UICenterOnChild _uiCenterOnChild;
    private UILabel _txtTitle;

    /// <summary>
    /// Effect objects assigned outside this class; _ShowOrHideEffect and HideEffect switch them on
    /// and off.
    /// </summary>
    public GameObject yunObj;
    public GameObject yunKaiObj;
    public GameObject magnifierObj;

    #region 数据容器
    //里面的具体TreasureItem的数据容器预制必需要有TreasureItem
    private List<TreasureItem.ItemData> _itemDatas = new List<TreasureItem.ItemData>();
    #endregion

    public TreasurePanel()
    {
    }

    protected override void _Init()
    {
        _InitReference();
        _InitListener();
        _InitData();
    }

    private void _InitReference()
    {
        // Passing true includes inactive children, so buttons that start hidden are still found.
        UIButton[] uiButtons = GetComponentsInChildren<UIButton>(true);
        _btnLeft = UIUtil.GetComponentByName<UIButton>(uiButtons, "btnLeft");
        _btnRight = UIUtil.GetComponentByName<UIButton>(uiButtons, "btnRight");
        _btnRecord = UIUtil.GetComponentByName<UIButton>(uiButtons, "btnRecord");
        _btnRule = UIUtil.GetComponentByName<UIButton>(uiButtons, "btnRule");
        _btnBack = UIUtil.GetComponentByName<UIButton>(uiButtons, "btnBack");

        UILabel[] uiLabels = GetComponentsInChildren<UILabel>(true);
        _txtBreadNum = UIUtil.GetComponentByName<UILabel>(uiLabels, "txtBreadNum");
        _txtTitle = UIUtil.GetComponentByName<UILabel>(uiLabels, "txtTitle");

        _redPointIcon = UIUtil.GetChildByName<UISprite>(_btnRecord.gameObject, "imgRedIcon");

        AsynPhalanx[] asynPhalanx = GetComponentsInChildren<AsynPhalanx>(true);
        _asynPhalanx = UIUtil.GetComponentByName<AsynPhalanx>(asynPhalanx, "Child");
        _uiCenterOnChild = _asynPhalanx.GetComponent<UICenterOnChild>();
        // Dragging to a new card ends in onMoveFinished, which keeps the title, icon highlight and
        // arrows in step; the handler is removed in _Dispose.
        _uiCenterOnChild.onMoveFinished += onMoveFinished;

        Transform common = UIUtil.GetChildByName<Transform>(gameObject, "CommonPanel");
        _breadObj = UIUtil.GetChildByName<Transform>(common.gameObject, "BreadObj").gameObject;
        _phalanx = UIUtil.GetChildByName<PhalanxBox>(common.gameObject, "IconObj");
        _breadTipsPanel = UIUtil.GetChildByName<Transform>(common.gameObject, "BreadTipsPanel").gameObject;
        // The tips panel starts hidden and is shown only while the bread object is held down.
        _breadTipsPanel.SetActive(false);
    }

    private void _InitListener()
    {
        Pool.GetComponent<UIEventListener>(_btnLeft).onClick += _OnClickBtnLeft;
        Pool.GetComponent<UIEventListener>(_btnRight).onClick += _OnClickBtnRight;
        Pool.GetComponent<UIEventListener>(_btnRecord).onClick += _OnClickBtnRecord;
        Pool.GetComponent<UIEventListener>(_btnBack).onClick += _OnClickBtnBack;
        Pool.GetComponent<UIEventListener>(_btnRule).onClick += _OnClickBtnRule;
        Pool.GetComponent<UIEventListener>(_breadObj).onPress += _OnPressBreadObj;
        // Removed again in _Dispose, so the singleton manager does not keep calling a disposed
        // panel.
        EventManager.instance.AddEventListener(TreasureManager.Instance, TreasureManager.SHOWORHIDERESEARCHEFFECT, _ShowOrHideEffect);
    }

    private void _ShowOrHideEffect(params object[] args)
    {
        // args[0] must be a bool. True shows the cloud and magnifier at once. False starts the
        // timed hide only when the cloud is active, so a false while it is already hidden does
        // nothing.
        bool flag = (bool)args[0];
        if (flag)
        {
            yunObj.SetActive(flag);
            magnifierObj.SetActive(flag);
        }
        else
        {
            if (yunObj.activeSelf)
            {
                float delayTime = 3.0f;
                StartCoroutine(HideEffect(delayTime));
            }
        }
    }

    private IEnumerator HideEffect(float delayTime)
    {
        // The delay is split two thirds and one third: with 3.0 the cloud and magnifier disappear
        // after 2 s, the opening cloud plays for 1 s, and then the hint appears.
        yield return new WaitForSeconds(delayTime*2/3);
        yunObj.SetActive(false);
        magnifierObj.SetActive(false);
        yunKaiObj.SetActive(true);
        yield return new WaitForSeconds(delayTime / 3);
        yunKaiObj.SetActive(false);
        // The plunder target is read only after both waits, so it must still be set when the
        // effect ends.
        MineTplItem mineTpl = TPLManager.instance.GetMineById(TreasureManager.Instance.nowPlunderTreasure.cfgId);

        if (mineTpl.type == 1)
        {
            Hint.Show(OTManager.Get("gui_treasure_tip1"));
        }
        else
        {
           Hint.Show(OTManager.Get("gui_treasure_tip3"));
        }
    }

    private void _InitData()
    {
        // The row starts with a single default entry. Mines are inserted in front of it and the
        // plunder card just before the last entry.
        _itemDatas.Add(new TreasureItem.ItemData());
        _asynPhalanx.Build<TreasureItem, TreasureItem.ItemData>(1, _itemDatas.Count, _itemDatas.ToArray());
        BuildIcon();
    }

    // 建icon
    private void BuildIcon()
    {
        // The icon row is sized to the same count as the cards, so icon i pairs with card i;
        // onMoveFinished relies on this index match.
        _phalanx.Reset(1, _itemDatas.Count, _itemDatas.Count);

        MineTplItem mineTemp = null;
        for (int i = 0; i < _itemDatas.Count; i++)
        {
            string spName = string.Empty;
            mineTemp = null;
            // The child "icon" is hidden by default and switched on only for the plunder entry.
            GameObject icon = _phalanx.items[i].GetComponent<UISprite>().transform.FindChild("icon").gameObject;
            icon.SetActive(false);
            // MENU uses a fixed sprite, while MINE and PLUNDER look up a mine template. A plunder
            // with no current target, or any other type, leaves the sprite name empty.
            switch (_itemDatas[i].type)
            {
                case TreasureItem.ItemType.MENU:
                    spName = "New_JL_faguangchutou";
                    break;
                case TreasureItem.ItemType.MINE:
                    mineTemp = TPLManager.instance.GetMineById(_itemDatas[i].mineData.cfgId);
                    break;
                case TreasureItem.ItemType.PLUNDER:
                    icon.SetActive(true);
                    PlunderTreasureData plunder = TreasureManager.Instance.nowPlunderTreasure;
                    if (plunder != null)
                    {
                        mineTemp = TPLManager.instance.GetMineById(plunder.cfgId);
                    }
                    break;
                default:
                    break;
            }
            if (mineTemp != null)
            {
                // Template type 1 selects one glowing sprite; any other type selects the other.
                if (mineTemp.type == 1)
                {
                    spName = "New_JL_jinbi faguang";
                }
                else
                {
                    spName = "New_JL_yaoji faguang";
                }
            }
            _phalanx.items[i].GetComponent<UISprite>().spriteName = spName;
        }
    }


    /// <summary>
    /// 显示分享矿
    /// </summary>
    /// <param name="mineData"></param>
    public void ShowInviteMinePanel(MineData mineData)
    {
        // Invite mode replaces the whole list with the single invited mine and hides both arrows.
        // onMoveFinished is called directly because no drag takes place to trigger it.
        _itemDatas.Clear();
        _btnLeft.gameObject.SetActive(false);
        _btnRight.gameObject.SetActive(false);
        _itemDatas.Add(new TreasureItem.ItemData()
        {
            type = TreasureItem.ItemType.MINE,
            mineData = mineData,
            isInivte = true
        });
        _asynPhalanx.Build<TreasureItem, TreasureItem.ItemData>(1, _itemDatas.Count, _itemDatas.ToArray());
        BuildIcon();
        onMoveFinished();
    }
    /// <summary>
    /// The press fires with true on touch down and false on release, so the tips show only while
    /// the finger is held.
    /// </summary>
    private void _OnPressBreadObj(GameObject go, bool state)
    {
        if (state)
        {
            _breadTipsPanel.SetActive(true);
        }
        else
        {
            _breadTipsPanel.SetActive(false);
        }
    }

    private void _OnClickBtnRule(GameObject go)
    {
        Facade.Instance.SendNotification("SHOW_TREASURERULEPANEL");
    }

    private void _OnClickBtnBack(GameObject go)
    {
        Facade.Instance.SendNotification("HIDE_TREASUREPANEL");
    }

    private void _OnClickBtnRecord(GameObject go)
    {
        Facade.Instance.SendNotification("SHOW_TREASURERECORDPANEL");
    }

    private void _OnClickBtnRight(GameObject go)
    {
        // FindIndex returns -1 when nothing is centered, which the increment turns into 0. Past
        // the end it is clamped: with 3 cards centered at index 2 it becomes 3, then 2, so the
        // view stays put.
        _centerIndex = _asynPhalanx.items.FindIndex(item => item == _uiCenterOnChild.centeredObject);
        _centerIndex++;
        if (_centerIndex > _asynPhalanx.items.Count - 1)
        {
            _centerIndex = _asynPhalanx.items.Count - 1;
        }
        if (_asynPhalanx.items.Count > _centerIndex)
        {
            _uiCenterOnChild.CenterOn(_asynPhalanx.items[_centerIndex].transform);
        }
        onMoveFinished();
    }

    private void _OnClickBtnLeft(GameObject go)
    {
        // Both -1 (nothing centered) and the first card end up at 0 after the clamp.
        _centerIndex = _asynPhalanx.items.FindIndex(item => item == _uiCenterOnChild.centeredObject);
        _centerIndex--;
        if (_centerIndex < 0)
        {
            _centerIndex = 0;
        }
        if (_asynPhalanx.items.Count > _centerIndex)
        {
            _uiCenterOnChild.CenterOn(_asynPhalanx.items[_centerIndex].transform);
        }
        onMoveFinished();
    }

    // 这个东西在更新矿的时候才刷新一边
    public void UpdateTreasurePanel()
    {
        MineTreasureData mineTreasureData = TreasureManager.Instance.meTreasureData;
        if (mineTreasureData != null)
        {
            // Matches are collected first and removed in a second loop, because removing from a
            // List inside its own foreach throws.
            List<TreasureItem.ItemData> delItemDatas = new List<TreasureItem.ItemData>();
            foreach (TreasureItem.ItemData itemData in _itemDatas)
            {
                if (itemData.type == TreasureItem.ItemType.MINE)
                {
                    delItemDatas.Add(itemData);
                }
            }
            foreach (TreasureItem.ItemData itemData in delItemDatas)
            {
                _itemDatas.Remove(itemData);
            }
            delItemDatas.Clear();
            // Shows current bread over the limit from the first common mine template, e.g. "3/10".
            _txtBreadNum.text = mineTreasureData.energyBread + "/" + TPLManager.instance.mineCommonTplItem[0].energyLimit;
            foreach (MineData mineData in mineTreasureData.mineDatas)
            {
                // An id already in the list is skipped, so a repeated id in mineDatas yields only
                // one card.
                TreasureItem.ItemData itemDataContains = _itemDatas.Find(
                    a => a.mineData != null && a.mineData.id == mineData.id
                    );
                if (itemDataContains == null)
                {
                    //采集开始加矿
                    _itemDatas.Insert(0, new TreasureItem.ItemData()
                    {
                        type = TreasureItem.ItemType.MINE,
                        mineData = mineData
                    });
                }
            }
        }
        // With no treasure data, the list is left unchanged but is still rebuilt and recentered.
        _asynPhalanx.Build<TreasureItem, TreasureItem.ItemData>(1, _itemDatas.Count, _itemDatas.ToArray());
        // Centers the first card, which is the last mine inserted above whenever any mine exists.
        _uiCenterOnChild.CenterOn(_asynPhalanx.items[0].transform);
        BuildIcon();
        onMoveFinished();

    }

    private void _UpdateMineBtn()
    {
        // The mine limit comes from the VIP template at the player's VIP level. Example: a limit
        // of 3 with 3 own mines greys out the menu card's mine button. No treasure data leaves it
        // white.
        int mine_num = TPLManager.instance.vipTplItems[(int)PlayerManager.me.playerVipLevel].mine_num;
        MineTreasureData mineTreasureData = TreasureManager.Instance.meTreasureData;
        // This is called only from the MENU case of onMoveFinished, so a MENU card exists when it
        // runs.
        GameObject o = _asynPhalanx.items.Find(a => a.GetComponent<TreasureItem>().data.type == TreasureItem.ItemType.MENU);
        TreasureItem treasureMeun = o.GetComponent<TreasureItem>();

        if (mineTreasureData != null && mineTreasureData.mineDatas.Length >= mine_num)
        {
            UIUtil.SetButtonColor(treasureMeun.btnMine,Color.gray);
        }
        else
        {
            UIUtil.SetButtonColor(treasureMeun.btnMine, Color.white);
        }
    }

    public void UpdateEnergyBread()
    {
        MineTreasureData mineTreasureData = TreasureManager.Instance.meTreasureData;
        if (mineTreasureData != null)
        {
            _txtBreadNum.text = mineTreasureData.energyBread + "/" + TPLManager.instance.mineCommonTplItem[0].energyLimit;
        }
    }

    private void onMoveFinished()
    {
        // Stays -1 when no card is centered; then only the arrow visibility is updated.
        int index = _asynPhalanx.items.FindIndex(item => item == _uiCenterOnChild.centeredObject);
        if (index != -1)
        {
            TreasureItem item = _uiCenterOnChild.centeredObject.GetComponent<TreasureItem>();
            switch (item.data.type)
            {
                case TreasureItem.ItemType.MENU:
                    _txtTitle.text = OTManager.Get("gui_treasure_title");
                    _UpdateMineBtn();
                    break;
                case TreasureItem.ItemType.MINE:
                    MineTplItem mineTemp = TPLManager.instance.GetMineById(item.data.mineData.cfgId);
                    _txtTitle.text = OTManager.Get(mineTemp.name);
                    break;
                case TreasureItem.ItemType.PLUNDER:
                    PlunderTreasureData plunder = TreasureManager.Instance.nowPlunderTreasure;
                    if (plunder != null)
                    {
                        MineTplItem plunderTemp = TPLManager.instance.GetMineById(plunder.cfgId);
                        _txtTitle.text = OTManager.Get(plunderTemp.name);
                    }
                    break;
                default:
                    break;
            }
            // 图片效果
            foreach (GameObject gameObject in _phalanx.items)
            {
                if (gameObject != _phalanx.items[index])
                {
                    gameObject.ScaleTo(new Vector3(1f, 1f, 1f), 0.05f, 0f);
                    gameObject.GetComponent<UISprite>().color = new Color32(150, 150,
						150, 255);
                }
                else
                {
                    gameObject.ScaleTo(new Vector3(1.2f, 1.2f, 1f), 0.05f, 0f);
                    gameObject.GetComponent<UISprite>().color = new Color32(255, 255,
						255, 255);
                }
            }
        }

        ShowBtnLeftOrRight(index);

    }

    /// <summary>
    /// With zero or one card, both arrows are hidden. Otherwise the first card hides the left
    /// arrow, the last card hides the right one, and any other index, including -1, shows both.
    /// Example: 3 cards at index 1 shows both arrows.
    /// </summary>
    private void ShowBtnLeftOrRight(int index)
    {
        if (_asynPhalanx.items.Count > 1)
        {
            if (index == 0)
            {//第0个
                _btnLeft.gameObject.SetActive(false);
                _btnRight.gameObject.SetActive(true);
            }
            else if (index == _asynPhalanx.items.Count - 1)
            {//第count第个
                _btnLeft.gameObject.SetActive(true);
                _btnRight.gameObject.SetActive(false);
            }
            else
            {//其它
                _btnLeft.gameObject.SetActive(true);
                _btnRight.gameObject.SetActive(true);
            }
            
        }
        else
        {
            _btnLeft.gameObject.SetActive(false);
            _btnRight.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Removes only the first PLUNDER entry found, if there is one.
    /// </summary>
    private void RemovPlunder()
    {
        TreasureItem.ItemData plunderData = _itemDatas.Find(a => a.type == TreasureItem.ItemType.PLUNDER);
        if (plunderData != null)
        {
            _itemDatas.Remove(plunderData);
        }
    }

    /// <summary>
    /// A null target removes the plunder card. A target with a non-zero cfgId replaces it just
    /// before the last entry: [M2, M1, X] becomes [M2, M1, P, X]. A non-null target with cfgId 0
    /// leaves the list as it is and only rebuilds.
    /// </summary>
    public void AddPlunderTreasureData(PlunderTreasureData mineData)
    {
        if (mineData == null)
        {
            RemovPlunder();
        }

        if (mineData != null && mineData.cfgId != 0)
        {
            RemovPlunder();
            _itemDatas.Insert(_itemDatas.Count - 1, new TreasureItem.ItemData()
            {
                type = TreasureItem.ItemType.PLUNDER
            });
        }
        _asynPhalanx.Build<TreasureItem, TreasureItem.ItemData>(1, _itemDatas.Count, _itemDatas.ToArray());
        BuildIcon();

        // Centers the second-to-last card, which is where the plunder card was inserted.
        if (_asynPhalanx.items.Count >= 2 && mineData != null && mineData.cfgId != 0)
        {
            GameObject o = _asynPhalanx.items[_asynPhalanx.items.Count - 2];
            TreasureItem item = o.GetComponent<TreasureItem>();
            _uiCenterOnChild.CenterOn(item.transform);
        }
        onMoveFinished();

    }

    public void UpdatePlunderPanel(bool isWin)
    {
        // Like UpdateResearchCost, this addresses the second-to-last card, the slot
        // AddPlunderTreasureData uses for plunder. With fewer than two cards nothing happens.
        if (_asynPhalanx.items.Count >= 2)
        {
            GameObject o = _asynPhalanx.items[_asynPhalanx.items.Count - 2];
            TreasureItem item = o.GetComponent<TreasureItem>();
            item.UpdatePlunder(isWin);
        }
    }

	public void UpdateResearchCost()
	{
		if (_asynPhalanx.items.Count >= 2)
		{
			GameObject o = _asynPhalanx.items[_asynPhalanx.items.Count - 2];
			TreasureItem item = o.GetComponent<TreasureItem>();
			item.UpdateResearchCost();
		}
	}

    protected override void _Dispose()
    {
        // Clears the plunder target shared through TreasureManager before removing every listener
        // added in _InitListener and _InitReference.
        TreasureManager.Instance.nowPlunderTreasure = null;
        Pool.GetComponent<UIEventListener>(_btnLeft).onClick -= _OnClickBtnLeft;
        Pool.GetComponent<UIEventListener>(_btnRight).onClick -= _OnClickBtnRight;
        Pool.GetComponent<UIEventListener>(_btnRecord).onClick -= _OnClickBtnRecord;
        Pool.GetComponent<UIEventListener>(_btnBack).onClick -= _OnClickBtnBack;
        Pool.GetComponent<UIEventListener>(_btnRule).onClick -= _OnClickBtnRule;
        Pool.GetComponent<UIEventListener>(_breadObj).onPress -= _OnPressBreadObj;
        _uiCenterOnChild.onMoveFinished -= onMoveFinished;
        EventManager.instance.RemoveEventListener(TreasureManager.Instance, TreasureManager.SHOWORHIDERESEARCHEFFECT, _ShowOrHideEffect);
    }
}
