/*
 * Builds a picker of player icons and sends the chosen one. _Init first hooks clicks on the fixed
 * default icons and records their sprite names. It then fills the phalanx grid with the icons of
 * mercenaries whose grade is at least PURPLE_GRADE and whose icon is not already a default,
 * followed by the player's extra icons looked up through ItemManager. Any icon click sends
 * MOTIFY_PLAYERICON with the sprite name parsed as an integer, then hides the panel; the mask and
 * close button only hide it. _Dispose unhooks the same listeners and drops both lists.
 */
using System;
using System.Collections.Generic;
using Basic;
using UnityEngine;

public class PlayerMotifyIconPanel : Panel
{
    /// <summary>
    /// A mercenary must have a dynamic grade of at least this value for its icon to be offered.
    /// </summary>
    const int PURPLE_GRADE = 7;
    /// <summary>
    /// Number of icons per grid row, passed to phalanx.Reset as the column count.
    /// </summary>
    const int PERROWHEROCOUNT = 5;

    Layout_PlayerMotifyIconPanel _mLayout;

    private Layout_PlayerMotifyIconPanel _layout
    {
        get
        {
            if (_mLayout == null)
            {
                _mLayout = GetComponent<Layout_PlayerMotifyIconPanel>();
            }
            return _mLayout;
        }
    }

    public UIButton btnClose
    {
        get { return _layout.btnClose; }
    }
    public GameObject dragcontent
    {
        get { return _layout.dragcontent; }
    }

    public List<UISprite> defaultIcons
    {
        get { return _layout.defaultIcons; }
    }
    public Phalanx phalanx
    {
        get { return _layout.phalanx; }
    }

    List<HeroData> _heroData;
    List<string> _heroName;

    protected override void _Init()
    {
        _heroName = new List<string>();
        Pool.GetComponent<UIEventListener>(Mask).onClick += _OnClickMask;
        Pool.GetComponent<UIEventListener>(btnClose).onClick += _OnClickMask;
        for (int i=0; i < defaultIcons.Count; i++)
        {
            Pool.GetComponent<UIEventListener>(defaultIcons[i]).onClick += _OnIconClick;
            _heroName.Add(defaultIcons[i].spriteName);
        }
        int spriteCount = 0; 
        // The filter compares each mercenary icon against _heroName, so the loop above must fill
        // that list first or defaults would appear twice.
        _heroData = HeroManager.instance.mercenaries.FindAll(item => item.dynamicData.grade >= PURPLE_GRADE && !_heroName.Exists(n => item.icon == n));
        spriteCount = _heroData.Count + PlayerManager.me.otherPlayerIcons.Length;

        if (spriteCount == 0)
        {
            phalanx.Reset(0, 0, 0);
        }
        else
        {
            // Rows are count / 5 plus one, except when that quotient is 0: 3 icons give 1 row, 7
            // give 7 / 5 = 1 and so 2 rows, and 10 give 2 and so 3 rows.
            phalanx.Reset((spriteCount / PERROWHEROCOUNT) == 0 ? 1 : (spriteCount / PERROWHEROCOUNT) + 1, PERROWHEROCOUNT, spriteCount);
        }

        for (int i = 0; i < spriteCount; i++)
        {
            // Indices below the hero count take hero icons; later ones index otherPlayerIcons
            // shifted by that count, so with 3 heroes, i = 4 reads otherPlayerIcons[1].
            if (i < _heroData.Count)
                phalanx.items[i].GetComponent<UISprite>().spriteName = _heroData[i].icon;
            else
            {
                GoodsEntity entity = ItemManager.instance.GetGoodsEntity(PlayerManager.me.otherPlayerIcons[i - _heroData.Count]);
                phalanx.items[i].GetComponent<UISprite>().spriteName = entity.icon;
            }

            Pool.GetComponent<UIEventListener>(phalanx.items[i]).onClick += _OnIconClick;
        }

        // The collider is added only when none exists, so calling _Init again does not stack
        // colliders.
        if (dragcontent.GetComponent<BoxCollider>() == null)
        {
            dragcontent.AddComponent<BoxCollider>();
        }
    }

    
    void _OnClickMask(GameObject go)
    {
        Audio.PlayClickOk();
        PureMVC.Patterns.Facade.Instance.SendNotification(PlayerNotes.HIDE_MOTIFY_PLAYERICON_PANEL);
    }

    void _OnIconClick(GameObject go)
    {
        Audio.PlayClickOk();
        PureMVC.Patterns.Facade.Instance.SendNotification(PlayerNotes.MOTIFY_PLAYERICON, 
            new NetProtocol.Motify_Player_Info_Up() { name = string.Empty, icon = Convert.ToInt32(go.GetComponent<UISprite>().spriteName) });
        PureMVC.Patterns.Facade.Instance.SendNotification(PlayerNotes.HIDE_MOTIFY_PLAYERICON_PANEL);
    }

    protected override void _Dispose()
    {
        Pool.GetComponent<UIEventListener>(Mask).onClick -= _OnClickMask;
        Pool.GetComponent<UIEventListener>(btnClose).onClick -= _OnClickMask;
        for (int i = 0; i < defaultIcons.Count; i++)
        {
            Pool.GetComponent<UIEventListener>(defaultIcons[i]).onClick -= _OnIconClick;
        }

        for (int i = 0; i < phalanx.items.Count; i++)
        {
            Pool.GetComponent<UIEventListener>(phalanx.items[i]).onClick -= _OnIconClick;
        }

        _heroData = null;
        _heroName = null;
    }
}
