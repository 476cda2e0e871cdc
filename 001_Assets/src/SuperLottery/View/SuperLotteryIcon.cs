/*
 * One selectable hero icon in the main panel's grid, bound to a hero template ID. A click toggles
 * that ID in the proxy's shared currentSelectHero list, which is capped at MAX_SELECT_HERO_COUNT.
 * It shows or hides the selection frame to match, then asks the panel for the bet view. OnEnable
 * and OnDisable reset the ID, the flag and the frame, so a pooled icon comes back unselected.
 */
using UnityEngine;
using System.Collections.Generic;
using Basic.Managers;
using System.Linq;
using PureMVC.Patterns;

public class SuperLotteryIcon : MonoBehaviour, IAsynPhalanxItem<int>
{
    private Layout_SuperLotteryIcon _mLayout;
    private Layout_SuperLotteryIcon _layout
    {
        get
        {
            if (_mLayout == null)
                _mLayout = GetComponent<Layout_SuperLotteryIcon>();
            return _mLayout;
        }
    }

    public SuperLotteryProxy proxy
    {
        get
        {
            return Facade.Instance.RetrieveProxy(SuperLotteryProxy.NAME) as SuperLotteryProxy;
        }
    }

    public UISprite imgIcon
    {
        get { return _layout.imgIcon; }
    }

    public UISprite imgFrame
    {
        get { return _layout.imgFrame; }
    }

    private bool _isSelect;

    private int _heroTplId;

    public int data
    {
        set
        {
            if (_heroTplId != value)
            {
                _heroTplId = value;
            }
            // The sprite is refreshed even when the ID is unchanged, because this call sits
            // outside the check.
            UpdateSuperLotteryIcon(_heroTplId);
        }
        get
        {
            return _heroTplId;
        }
    }

    public void UpdateSuperLotteryIcon(int tplID)
    {
        _heroTplId = tplID;
        // The sprite name comes from the hero entry found by this template ID.
        imgIcon.spriteName = HeroManager.instance.GetAllHeroByPetid(tplID).icon;
    }

    void OnEnable()
    {
        _isSelect = false;
        _heroTplId = 0;
        Pool.GetComponent<UIEventListener>(gameObject).onClick += _OnClickIcon;
        if (imgFrame != null)
        {
            imgFrame.gameObject.SetActive(false);
        }
    }

    void OnDisable()
    {
        _isSelect = false;
        _heroTplId = 0;
        Pool.GetComponent<UIEventListener>(gameObject).onClick -= _OnClickIcon;
        if (imgFrame != null)
        {
            imgFrame.gameObject.SetActive(false);
        }
    }

    public void ChangeSelectState()
    {
        // Clears only the flag and the frame; the shared list is emptied separately by the proxy.
        _isSelect = false;
        imgFrame.gameObject.SetActive(false);
    }

    private void _OnClickIcon(GameObject go)
    {
        // Removal is checked first, so a picked hero can still be deselected when three are
        // already chosen.
        if (proxy.currentSelectHero.Contains(_heroTplId))
        {
            proxy.currentSelectHero.Remove(_heroTplId);
            _isSelect = false;
            imgFrame.gameObject.SetActive(false);
        }
        else if (proxy.currentSelectHero.Count >= SuperLotteryProxy.MAX_SELECT_HERO_COUNT)
        {
            // For example, with 3 heroes picked, clicking a fourth shows this hint and leaves the
            // list unchanged.
            Hint.Show(OTManager.Get("super_lottery_more_than_three"));
        }
        else
        {
            proxy.currentSelectHero.Add(_heroTplId);
            _isSelect = true;
            imgFrame.gameObject.SetActive(true);
        }
        // Sent in every branch, including the refused one, so any click switches the panel to the
        // bet view.
        Facade.Instance.SendNotification(SuperLotteryNotes.SHOW_SUPER_LOTTERY_BET_LIST);
    }
}
