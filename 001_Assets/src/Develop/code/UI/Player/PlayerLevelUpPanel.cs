/*
 * Level-up popup that shows before and after values: index 0 of each label array holds the
 * previous level's data and index 1 the new level's. Closing through the mask or the close button
 * returns the panel to the pool, then checks whether the player's level unlocks a function and
 * opens OpenLimitFunctionPanel if it does.
 */
using Basic.Managers;
using NetProtocol;
using PureMVC.Patterns;
using UnityEngine;

public class PlayerLevelUpPanel : Panel {
    private Layout_PlayerLevelUpPanel _mLayout;

    private Layout_PlayerLevelUpPanel _layout
    {
        get
        {
            if(_mLayout == null)
            {
                _mLayout = GetComponent<Layout_PlayerLevelUpPanel>();
            }
            return _mLayout;
        }
    }


    protected override bool _fixDepth
    {
        get
        {
            return true;
        }
    }

    public UILabel[] txtPlayerLevel
    {
        get
        {
            return _layout.txtPlayerLevel;
        }
    }

    public UILabel[] txtCurrentPs
    {
        get
        {
            return _layout.txtCurrentPs;
        }
    }

    public UILabel[] txtCurrentMaxPs
    {
        get
        {
            return _layout.txtCurrentMaxPs;
        }
    }

    public UILabel[] txtHeroLimit
    {
        get
        {
            return _layout.txtHeroLimit;
        }
    }

    public UIButton btnClose
    {
        get
        {
            return _layout.btnClose;
        }
    }

    protected override void _Init() {
        Pool.GetComponent<UIEventListener>(Mask).onClick += _OnClickMask;
        Pool.GetComponent<UIEventListener>(btnClose.gameObject).onClick += _OnClickMask;
    }

    protected override void _Dispose() {
        Pool.GetComponent<UIEventListener>(Mask).onClick -= _OnClickMask;
        Pool.GetComponent<UIEventListener>(btnClose.gameObject).onClick -= _OnClickMask;
    }

    /// <summary>
    /// Both columns come from the level table; for a rise from 9 to 10, the level-9 row fills index
    /// 0 and the level-10 row fills index 1.
    /// </summary>
    public void UpdatePlayerLevelUpPanel(int preLevel, int currentLevel) {

        PlayerLevelUpTplItem preData = PlayerManager.instance.GetPlayerLevelUpData(preLevel);
        
        txtPlayerLevel[0].text = preLevel.ToString();
        txtHeroLimit[0].text = preData.hero_max_lv.ToString();
        txtCurrentMaxPs[0].text = preData.physical_strength_max.ToString();
        // The before column shows the stamina last reported by the server, and the after column
        // shows the current value.
        txtCurrentPs[0].text = PlayerPhysicalStrengthManager.Instance.LastServerPlayerPhyStrength.ToString();



        PlayerLevelUpTplItem currendData = PlayerManager.instance.GetPlayerLevelUpData(currentLevel);
        txtPlayerLevel[1].text = currentLevel.ToString();
        txtHeroLimit[1].text = currendData.hero_max_lv.ToString();
        txtCurrentMaxPs[1].text = currendData.physical_strength_max.ToString();
        txtCurrentPs[1].text = PlayerPhysicalStrengthManager.Instance.NowPlayerPhyStrength.ToString();
    }


    /// <summary>
    /// Both the mask and the close button route here; the panel is recycled first and the unlock
    /// check runs afterwards.
    /// </summary>
    private void _OnClickMask(GameObject go) {
        Pool.Recycle(gameObject);

        _CheckOpenNewFunction();
    }

    private void _CheckOpenNewFunction()
    {
        // Looks up by the player's current level, not the currentLevel argument; a null result or
        // canShowFunctionOpen other than 1 shows nothing.
        LimitFunctionTplItem funciton = PlayerManager.instance.GetOpenLimitFunction(PlayerManager.me.playerLevel,LimitType.Level);
        if(funciton != null && funciton.canShowFunctionOpen == 1)
        {
            // The panel is fetched by prefab name, and the same lookup is repeated to get the
            // description and the icon.
            Pool.GetUI<OpenLimitFunctionPanel>("GUI_OpenLimitFunctionPanel")
                .UpdateOpenLimitFunctionPanel(PlayerManager.instance.GetOpenLimitFunction(PlayerManager.me.playerLevel, LimitType.Level).des,
                PlayerManager.instance.GetOpenLimitFunction(PlayerManager.me.playerLevel, LimitType.Level).icon);
        }

    }
}
