/*
 * Lists the player's mercenary heroes for selection, strongest first, and builds them into the
 * phalanx layout in groups of five. A click on the mask plays a sound and sends the notification
 * that hides the panel.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using PureMVC.Patterns;

public class SelectHeroPanel : Panel
{
    Layout_SelectHeroPanel _mLayout;
    Layout_SelectHeroPanel _layout
    {
        get
        {
            if (_mLayout == null)
            {
                _mLayout = GetComponent<Layout_SelectHeroPanel>();
            }
            return _mLayout;
        }
    }

    public AsynPhalanx phalanx
    {
        get { return _layout.phalanx; }
    }

    private List<HeroData> _heros = new List<HeroData>();

    protected override void _Init()
    {
        Pool.GetComponent<UIEventListener>(Mask).onClick += _OnMaskClick;
    }

    protected override void _Dispose()
    {
        Pool.GetComponent<UIEventListener>(Mask).onClick -= _OnMaskClick;
    }

    private void _OnMaskClick(GameObject go)
    {
        Audio.PlayClickOk();
        Facade.Instance.SendNotification(EnchantingNote.HIDE_ENCHATING_SELECT_HERO_PANEL);
    }

    public void UpdateSelectHeroPanel()
    {
        // GetRange makes a new list, so the sort below does not reorder HeroManager's own list.
        _heros = HeroManager.instance.mercenaries.GetRange(0, HeroManager.instance.mercenaries.Count);
        _heros.Sort((a, b) =>
        {
            // Higher level comes first, and on equal levels the higher power comes first.
            return a.dynamicData.level == b.dynamicData.level ? b.power.CompareTo(a.power) : b.dynamicData.level.CompareTo(a.dynamicData.level);
        });
        // With 12 heroes this passes (11/5)+1 = 3 and 5; with 3 heroes it passes 1 and 3; with
        // none it passes (-1/5)+1 = 1 and 0.
        phalanx.Build<SelectHeroItem, HeroData>((_heros.Count - 1) / 5 + 1, _heros.Count >= 5 ? 5 : _heros.Count, _heros.ToArray());
    }
}
