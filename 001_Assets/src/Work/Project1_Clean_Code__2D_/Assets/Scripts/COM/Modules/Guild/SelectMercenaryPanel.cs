/*
 * Popup listing heroes that can be dispatched. UpdateSelectHeroPanel copies HeroManager's
 * mercenaries, drops the ones GuildManager.isMyMercenary reports, sorts the rest and builds the
 * SelectMercenaryItem grid. A mask click hides the panel.
 */
using UnityEngine;
using System.Collections.Generic;
using PureMVC.Patterns;

public class SelectMercenaryPanel : Panel
{
    List<HeroData> _heros = new List<HeroData>();
    public AsynPhalanx phalanx;

    GuildProxy _proxy { get { return Facade.Instance.RetrieveProxy(GuildProxy.NAME) as GuildProxy; } }

    protected override void _PreStart()
    {
        isPopup = true;
        hasMask = true;
    }
    protected override void _Init()
    {
        phalanx = UIUtil.GetChildByName<AsynPhalanx>(gameObject, "phxHeroes", true);
        Pool.GetComponent<UIEventListener>(Mask).onClick += _OnMaskClick;
    }

    protected override void _Dispose()
    {
        Pool.GetComponent<UIEventListener>(Mask).onClick -= _OnMaskClick;
    }

    void _OnMaskClick(GameObject go)
    {
        Audio.PlayClickOk();
        Facade.Instance.SendNotification("HIDE_SELECT_MERCENARY_PANEL");
    }
    public void UpdateSelectHeroPanel()
    {
        _heros = HeroManager.instance.mercenaries.GetRange(0, HeroManager.instance.mercenaries.Count);
        // Runs backwards so RemoveAt does not shift entries that have not been checked yet.
        for(int i = _heros.Count - 1 ; i >=0 ;i --)
        {
            if(GuildManager.instance.isMyMercenary(_heros[i].tplID))
            {
                _heros.RemoveAt(i);
            }
        }
        // Highest level first; within a level, higher power comes first.
        _heros.Sort((HeroData a, HeroData b) => {
            if (a.dynamicData.level == b.dynamicData.level)
            {
                return b.power.CompareTo(a.power);
            }
            return b.dynamicData.level.CompareTo(a.dynamicData.level);
        });
        // Up to five columns: 12 heroes give 11 / 5 + 1 = 3 rows, 3 heroes give one row of 3, and
        // no heroes give 1 row and 0 columns.
        phalanx.Build<SelectMercenaryItem, HeroData>((_heros.Count - 1) / 5 + 1, (_heros.Count >= 5) ? 5 : _heros.Count, _heros.ToArray());
    }
}
