/*
 * Drives the expedition map: 15 levels, each paired with a reward box, grouped into stages of
 * three, with fog over the stages not yet reached. _Opened restores the scroll position saved in
 * the proxy and requests fresh data; UpdateExpeditionPanel then redraws buttons, fog, boxes and
 * the current-turn marker from proxy.getExpeditionDataDown. Clicking a level saves the scroll
 * position and asks the proxy for that level's enemy team; clicking a box either claims it or
 * opens the reward preview. Reset, wipe and lower-difficulty all go through the proxy, the last
 * two behind a confirmation alert. _Init pushes a town UI state that _Dispose pops.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Basic;
using Basic.Managers;
using PureMVC.Patterns;
using NetProtocol;

public class ExpeditionPanel : Panel
{
    
    /// <summary>
    /// Levels per stage; currentLevel / 3 gives the stage index, so level 7 falls in stage 2.
    /// </summary>
    private const int PER_STAGE_LEVEL = 3;
    
    private const int HALF_REWARD_ICON_PIX = 30;

    /// <summary>
    /// Opened-box sprites: the last box of each stage uses the gold one, the others the bronze one.
    /// </summary>
    private const string GLOD_BOX_OPEN = "crusade_box_gold_open";

    private const string GLOD_BOX_CLOSE = "crusade_box_gold_closed";

    private const string BRONZE_BOX_OPEN = "crusade_box_bronze_open";

    private const string BRONZE_BOX_CLOSE = "crusade_box_bronze_closed";

    /// <summary>
    /// VIP level at which the wipe button replaces the reset button once no resets remain.
    /// </summary>
    public const int WIPE_VIP_LEVEL = 10;

    private Layout_ExpeditionPanel _mLayout;
    
    /// <summary>
    /// Found by name in _Init and shown only when the difficulty is above 1.
    /// </summary>
    private UIButton _btnDecDifficulty;
    
    /// <summary>
    /// Copied from the data on each update and on reset click; inserted into the wipe confirmation
    /// text.
    /// </summary>
    private int _lastFinalLevel;
    
    private Vector3 _firstState = new Vector3(-400, 0, 0);
    
    private Vector3 _secondState = new Vector3(-825, 0, 0);
    
    private Vector3 _thirdState = new Vector3(-1050, 0, 0);
    
    /// <summary>
    /// Local offset of the current-turn marker above whichever button it is parented to.
    /// </summary>
    private Vector3 pointPos = new Vector3(0, 50, 0);
    
    /// <summary>
    /// Highest stage whose buttons are shown, set from currentLevel in UpdateExpeditionPanel.
    /// </summary>
    private int _stage;
    
    private Layout_ExpeditionPanel _layout
    {
        get
        {
            if (_mLayout == null)
            {
                _mLayout = GetComponent<Layout_ExpeditionPanel>();
            }
            return _mLayout;
        }
    }

    public ExpeditionProxy proxy
    {
        get
        {
            return Facade.Instance.RetrieveProxy(ExpeditionProxy.NAME) as ExpeditionProxy;
        }
    }

    public UIButton btnClose
    {
        get
        {
            return _layout.btnClose;
        }
    }

    public UIButton btnWebClose
    {
        get
        {
            return _layout.btnWebClose;
        }
    }

    public UIButton btnExpeditionShop
    {
        get
        {
            return _layout.btnExpeditionShop;
        }
    }

    public UIButton btnResetExpedition
    {
        get
        {
            return _layout.btnResetExpedition;
        }
    }

    public UIButton btnCheckExpeditionRewardRule
    {
        get
        {
            return _layout.btnCheckExpeditionRewardRule;
        }
    }

    public UIButton btnWipeExpedition
    {
        get
        {
            return _layout.btnWipeExpedition;
        }
    }

    public List<UIButton> btnReward
    {
        get
        {
            return _layout.btnReward;
        }
    }

    public List<UIButton> btnExpeditionLevel
    {
        get
        {
            return _layout.btnExpeditionLevel;
        }
    }

    public UILabel txtRemainedCount
    {
        get
        {
            return _layout.txtRemainedCount;
        }
    }

    public GameObject currentTurn
    {
        get
        {
            return _layout.currentTurn;
        }
    }

    public List<GameObject> goFog
    {
        get
        {
            return _layout.goFog;
        }
    }

    public UIScrollView uiScroView
    {
        get
        {
            return _layout.uiScroView;
        }
    }

    protected override void _PreStart()
    {
        // Blank until UpdateExpeditionPanel writes the real count.
        txtRemainedCount.text = string.Empty;
    }

    protected override void _Init()
    {
        _btnDecDifficulty = UIUtil.GetChildByName<UIButton>(base.gameObject, "btnDecDifficulty", true);
        _btnDecDifficulty.gameObject.SetActive(false);
        btnWipeExpedition.gameObject.SetActive(false);
        uiScroView.customMovement = new Vector2(0, 0);
        Pool.GetComponent<UIEventListener>(btnWipeExpedition).onClick += _OnBtnWipeClick;
        Pool.GetComponent<UIEventListener>(btnClose).onClick += _OnBtnCloseClick;
        Pool.GetComponent<UIEventListener>(btnExpeditionShop).onClick += _OnBtnExpeditionShop;
        Pool.GetComponent<UIEventListener>(btnResetExpedition).onClick += _OnBtnResetExpedition;
        Pool.GetComponent<UIEventListener>(btnCheckExpeditionRewardRule).onClick += _OnBtnCheckExpeditionRewardRule;
        Pool.GetComponent<UIEventListener>(_btnDecDifficulty).onClick += _OnClickBtnDecDifficulty;
        // Both lists are walked with btnReward.Count, so btnExpeditionLevel must be at least as
        // long.
        for (int i = 0; i < btnReward.Count; i++)
        {
            Pool.GetComponent<UIEventListener>(btnReward[i]).onClick += _OnRewardClick;
            Pool.GetComponent<UIEventListener>(btnExpeditionLevel[i]).onClick += _OnExpeditionLevelClick;
        }
        // Pushed here and popped with the same state in _Dispose, so the two calls must stay
        // paired.
        Facade.Instance.SendNotification("PUSH_TOWNUI_STATE", TownUIBase.State.Bar_Menu_DisableTask);
        // Unity's object check: the web close button may be absent from this layout.
        if (btnWebClose)
            btnWebClose.gameObject.SetActive(false);
        btnClose.gameObject.SetActive(true);
    }

    private void _OnClickBtnDecDifficulty(GameObject go)
    {
        Alert alert = Pool.GetUI<Alert>("GUI_Alert");
        alert.content = OTManager.Get("expedition_dec_difficulty_confirm");
        alert.RegisterOnOK(delegate {
            // Lowering always sets difficulty 1, and only after the user confirms.
            proxy.SetupExpeditionDifficulty(1);
        });
    }

    private void _OnExpeditionLevelClick(GameObject go)
    {
        Audio.PlayClickOk();
        // Saved so that _Opened can return the map to this spot when the panel opens again.
        proxy.SaveExpedionPanelPos(uiScroView.transform.localPosition);
        // A button's position in the list is its level number, which is sent as a short.
        proxy.currentSelectLevel = btnExpeditionLevel.IndexOf(go.GetComponent<UIButton>());
        proxy.CheckExpeditionHeroData((short)proxy.currentSelectLevel);
    }

    /// <summary>
    /// With currentLevel equal to getRewardCount every earned box is claimed, so any box only
    /// previews. With more levels than claims, the box at index getRewardCount is claimed and
    /// others preview; e.g. currentLevel 4 and 2 claims: box 2 claims, box 5 previews. With fewer
    /// levels than claims nothing happens.
    /// </summary>
    private void _OnRewardClick(GameObject go)
    {
        Audio.PlayClickOk();
        proxy.currentSelectReward = btnReward.IndexOf(go.GetComponent<UIButton>());
        if (proxy.getExpeditionDataDown.currentLevel == proxy.getExpeditionDataDown.getRewardCount)
        {
            Facade.Instance.SendNotification("SHOW_EXPEDITION_REWARD_PANEL");
        }
        else if (proxy.getExpeditionDataDown.currentLevel > proxy.getExpeditionDataDown.getRewardCount)
        {
            if (proxy.currentSelectReward == proxy.getExpeditionDataDown.getRewardCount)
            {
                proxy.GetExpeditionReward();
            }
            else
            {
                Facade.Instance.SendNotification("SHOW_EXPEDITION_REWARD_PANEL");
            }
        }
    }

    protected override void _Dispose()
    {
        Pool.GetComponent<UIEventListener>(btnClose).onClick -= _OnBtnCloseClick;
        Pool.GetComponent<UIEventListener>(btnExpeditionShop).onClick -= _OnBtnExpeditionShop;
        Pool.GetComponent<UIEventListener>(btnResetExpedition).onClick -= _OnBtnResetExpedition;
        Pool.GetComponent<UIEventListener>(btnCheckExpeditionRewardRule).onClick -= _OnBtnCheckExpeditionRewardRule;
        Pool.GetComponent<UIEventListener>(_btnDecDifficulty).onClick -= _OnClickBtnDecDifficulty;
        for (int i = 0; i < btnReward.Count; i++)
        {
            Pool.GetComponent<UIEventListener>(btnReward[i]).onClick -= _OnRewardClick;
            Pool.GetComponent<UIEventListener>(btnExpeditionLevel[i]).onClick -= _OnExpeditionLevelClick;
        }
        Facade.Instance.SendNotification("POP_TOWNUI_STATE", TownUIBase.State.Bar_Menu_DisableTask);
    }

    protected override void _Opened()
    {
        base._Opened();
        // Restores the saved scroll position; the clip offset is set from the same vector so the
        // visible region matches the moved transform.
        uiScroView.transform.localPosition = proxy.expeditionPanelPos;
        uiScroView.GetComponent<UIPanel>().clipOffset = new Vector2(-proxy.expeditionPanelPos.x, proxy.expeditionPanelPos.y);
        // Requested after the position is restored, so the redraw lands on the restored view.
        proxy.GetExpeditionData();
    }

    private void _OnBtnCheckExpeditionRewardRule(GameObject go)
    {
        Audio.PlayClickOk();
        Facade.Instance.SendNotification("SHOW_EXPEDTION_REWARD_RULE_PANEL");
    }

    private void _OnBtnResetExpedition(GameObject go)
    {
        // Reset needs at least one remaining reset; otherwise only a hint is shown.
        if (proxy.getExpeditionDataDown.remaindCount > 0)
        {
            _lastFinalLevel = proxy.getExpeditionDataDown.lastFinalLevel;
            Audio.PlayClickOk();
            // Past all 15 levels with the module flag at index 2 set to 1, the difficulty chooser
            // opens instead of the plain confirmation.
            if (proxy.getExpeditionDataDown.currentLevel >= 15 && PlayerManager.instance.updateModuleArray[2] == 1)
            {
                Pool.GetUI<ExpeditionResetPanel>("GUI_ExpeditionResetPanel");
            }
            else
            {
                Pool.GetUI<Alert>("GUI_Alert").SetAlertInfo(OTManager.Get("Expedition_reset_expedition"), delegate {
                    // Same difficulty value that the reset panel's normal button sends.
                    proxy.SendResetExpedition(1);
                }, null);
            }
        }
        else
        {
            Hint.Show(OTManager.Get("Expedition_reset_time_zero"));
        }
    }

    private void _OnBtnExpeditionShop(GameObject go)
    {
        Audio.PlayClickOk();
        Facade.Instance.SendNotification("SHOW_SHOP", ShopCommodity.ShopType.Expedition);
    }

    private void _OnBtnWipeClick(GameObject go)
    {
        // Wipe needs a recorded final level of at least 1, then no resets left and no level in
        // progress; each failed check shows its own hint.
        if (proxy.getExpeditionDataDown.lastFinalLevel >= 1)
        {
            if (proxy.getExpeditionDataDown.remaindCount <= 0 && proxy.getExpeditionDataDown.currentLevel <= 0)
            {
                Audio.PlayClickClose();
                Alert alert = Pool.GetUI<Alert>("GUI_Alert");
                alert.content = OTManager.Get("gui_expeditionwipehint", _lastFinalLevel.ToString());
                alert.RegisterOnOK(delegate {
                    proxy.WipeExpedition();
                });
            }
            else
            {
                Hint.Show(OTManager.Get("2600010"));
            }
        }
        else
        {
            Hint.Show(OTManager.Get("2600009"));
        }
    }

    /// <summary>
    /// Besides hiding the panel, tells both target panels that the expedition target is closed.
    /// </summary>
    private void _OnBtnCloseClick(GameObject go)
    {
        Audio.PlayClickClose();
        Facade.Instance.SendNotification("HIDE_EXPEDITION_PANEL");
        Facade.Instance.SendNotification("TASK_HIDE_TARGET_PANEL", GotoCmd.Type.Expedition);
        Facade.Instance.SendNotification("SEVEN_HIDE_TARGET_PANEL", SevenGotoCmd.Type.Expedition);
    }

    public void UpdateExpeditionPanel()
    {
        // Restores the marker's scale before it is reparented below.
        currentTurn.transform.localScale = Vector3.one;
        _lastFinalLevel = proxy.getExpeditionDataDown.lastFinalLevel;
        // Swaps reset for wipe when the player is VIP 10 or more and has no resets left; nothing
        // in this method swaps them back.
        if (PlayerManager.me.playerVipLevel >= WIPE_VIP_LEVEL && proxy.getExpeditionDataDown.remaindCount <= 0)
        {
            btnWipeExpedition.gameObject.SetActive(true);
            btnResetExpedition.gameObject.SetActive(false);
        }
        txtRemainedCount.text = proxy.getExpeditionDataDown.remaindCount.ToString();
        _stage = proxy.getExpeditionDataDown.currentLevel / PER_STAGE_LEVEL;
        // Each fog's tint is reset before deciding whether it stays or fades.
        goFog.ForEach(delegate(GameObject item) {
            item.GetComponent<UITexture>().color = Color.white;
        });
        for (int i = 0; i < goFog.Count; i++)
        {
            // Each fog covers three levels and three boxes, six steps; progress is currentLevel +
            // getRewardCount. At level 3 with 3 claims, progress 6: fog 0 (6 > 6 false) fades, fog
            // 1 (12 > 6) stays.
            if ((i + 1) * PER_STAGE_LEVEL * 2 > proxy.getExpeditionDataDown.currentLevel + proxy.getExpeditionDataDown.getRewardCount)
            {
                goFog[i].SetActive(true);
            }
            else
            {
                goFog[i].GetComponent<TweenAlpha>().PlayForward();
            }
        }
        // The marker goes to the next unclaimed box if one is owed, else to the current level
        // while below 15, else it is hidden.
        if (proxy.getExpeditionDataDown.currentLevel > proxy.getExpeditionDataDown.getRewardCount)
        {
            currentTurn.transform.parent = btnReward[(int)proxy.getExpeditionDataDown.getRewardCount].transform;
            Pool.GetComponent<ExpeditionCurrentTurnMove>(currentTurn).InitPosition = pointPos;
            currentTurn.SetActive(true);
        }
        else if (proxy.getExpeditionDataDown.currentLevel < 15)
        {
            currentTurn.transform.parent = btnExpeditionLevel[(int)proxy.getExpeditionDataDown.currentLevel].transform;
            Pool.GetComponent<ExpeditionCurrentTurnMove>(currentTurn).InitPosition = pointPos;
            currentTurn.SetActive(true);
        }
        else
        {
            currentTurn.SetActive(false);
        }
        // Every level and box starts disabled; both lists must hold at least 15 buttons.
        for (int j = 0; j < 15; j++)
        {
            btnExpeditionLevel[j].isEnabled = false;
            btnReward[j].isEnabled = false;
        }
        // Walks stages 0 to _stage inclusive; at currentLevel 15 stage 5 would pass index 14, so
        // the break stops it.
        for (int i = 0; i <= _stage; i++)
        {
            for (int j = 0; j < PER_STAGE_LEVEL; j++)
            {
                if (i * PER_STAGE_LEVEL + j >= 15)
                {
                    break;
                }
                btnExpeditionLevel[i * PER_STAGE_LEVEL + j].gameObject.SetActive(true);
                btnReward[i * PER_STAGE_LEVEL + j].gameObject.SetActive(true);
                // The current level stays playable unless a reward for a cleared level is still
                // owed; its box is always enabled.
                if (i * PER_STAGE_LEVEL + j == proxy.getExpeditionDataDown.currentLevel)
                {
                    if (proxy.getExpeditionDataDown.currentLevel == 0)
                    {
                        btnExpeditionLevel[i * PER_STAGE_LEVEL + j].isEnabled = true;
                    }
                    else if (proxy.getExpeditionDataDown.currentLevel > proxy.getExpeditionDataDown.getRewardCount)
                    {
                        btnExpeditionLevel[i * PER_STAGE_LEVEL + j].isEnabled = false;
                    }
                    else
                    {
                        btnExpeditionLevel[i * PER_STAGE_LEVEL + j].isEnabled = true;
                    }
                    btnReward[i * PER_STAGE_LEVEL + j].isEnabled = true;
                }
                else if (i * PER_STAGE_LEVEL + j < proxy.getExpeditionDataDown.currentLevel)
                {
                    btnExpeditionLevel[i * PER_STAGE_LEVEL + j].isEnabled = true;
                    if (proxy.getExpeditionDataDown.getRewardCount >= proxy.getExpeditionDataDown.currentLevel && proxy.getExpeditionDataDown.getRewardCount != 0)
                    {
                        btnReward[i * PER_STAGE_LEVEL + j].isEnabled = false;
                        // j of 2 is the last level of the stage, which gets the gold box.
                        if (j == PER_STAGE_LEVEL - 1)
                        {
                            btnReward[i * PER_STAGE_LEVEL + j].tweenTarget.GetComponent<UISprite>().spriteName = GLOD_BOX_OPEN;
                        }
                        else
                        {
                            btnReward[i * PER_STAGE_LEVEL + j].tweenTarget.GetComponent<UISprite>().spriteName = BRONZE_BOX_OPEN;
                        }
                    }
                    else if (i * PER_STAGE_LEVEL + j >= proxy.getExpeditionDataDown.getRewardCount)
                    {
                        btnReward[i * PER_STAGE_LEVEL + j].isEnabled = true;
                    }
                    else
                    {
                        btnReward[i * PER_STAGE_LEVEL + j].isEnabled = false;
                    }
                }
                else
                {
                    btnExpeditionLevel[i * PER_STAGE_LEVEL + j].isEnabled = false;
                    btnReward[i * PER_STAGE_LEVEL + j].isEnabled = true;
                }
            }
        }
        // Hidden again whenever the difficulty drops back to 1.
        _btnDecDifficulty.gameObject.SetActive(proxy.getExpeditionDataDown.difficulty > 1);
    }

    public void ResetPanelPosition()
    {
        uiScroView.ResetPosition();
    }
}
