/*
 * Drives two forging panels: a main panel and a second "real" panel that opens beside it.
 * Notifications show, hide or refresh them, or push and pop items, and each handler checks its
 * panel field for null, so messages for a closed panel are ignored. Showing the main panel reuses
 * an open one and runs Init again with the new arguments. The real panel is created only when
 * absent and then slides the two panels apart. Hiding closes the real panel first, so the main one
 * can move back before it closes too.
 */
using PureMVC.Interfaces;
using PureMVC.Patterns;
using System.Collections.Generic;
using UnityEngine;

public class EquipmentStrengthenMediator : Mediator
{
    ForgingPanel _forgingPanel;
    ForgingPanelReal _forgingPanelReal;

    public static string NAME = typeof(EquipmentStrengthenMediator).Name;

    public EquipmentStrengthenMediator(ItemGoods data)
        : base(NAME)
    {

    }

    public override void OnRegister()
    {
    }

    public override void OnRemove()
    {
    }

    public override IList<string> ListNotificationInterests()
    {
        List<string> _interests = new List<string>();
        _interests.Add(EquipmentStrengthenNotes.STRENGTHEN_SHOW_FORGING_PANEL);
        _interests.Add(EquipmentStrengthenNotes.STRENGTHEN_HIDE_FORGING_PANEL);
        _interests.Add(EquipmentStrengthenNotes.STRENGTHEN_SHOW_FORGING_PANEL_REAL);
        _interests.Add(EquipmentStrengthenNotes.STRENGTHEN_HIDE_FORGING_PANEL_REAL);
        _interests.Add(EquipmentStrengthenNotes.STRENGTHEN_HERO_UPDATED);
        _interests.Add(BackPackNotes.BACKPACK_UPDATE);
        _interests.Add(EquipmentStrengthenNotes.STRENGTHEN_POP_FORGING_ITEM);
        _interests.Add(EquipmentStrengthenNotes.STRENGTHEN_PUSH_FORGING_ITEM);

        return _interests;
    }

    public override void HandleNotification(INotification notification)
    {
        switch (notification.Name)
        {
            case EquipmentStrengthenNotes.STRENGTHEN_SHOW_FORGING_PANEL:
                _ShowForgingPanel(notification.Body as object[]);
                break;
            case EquipmentStrengthenNotes.STRENGTHEN_HIDE_FORGING_PANEL:
                // Both hide notes run the same steps. When the proxy sends the pair after a
                // successful equip, the first closes everything and the second finds nothing to
                // do.
                _HideForgingPanelReal();
                _HideForgingPanel();
                break;
            case EquipmentStrengthenNotes.STRENGTHEN_SHOW_FORGING_PANEL_REAL:
                _ShowForgingPanelReal(notification.Body as object[]);
                break;
            case EquipmentStrengthenNotes.STRENGTHEN_HIDE_FORGING_PANEL_REAL:
                _HideForgingPanelReal();
                _HideForgingPanel();
                break;
            case BackPackNotes.BACKPACK_UPDATE:
                // Backpack and hero changes both refresh whichever panels are open; the main panel
                // is run through Init again without arguments.
                _UpdateForgingPanel();
                _UpdateForgingPanelReal();
                break;
            case EquipmentStrengthenNotes.STRENGTHEN_HERO_UPDATED:
                _UpdateForgingPanel();
                _UpdateForgingPanelReal();
                break;
            case EquipmentStrengthenNotes.STRENGTHEN_PUSH_FORGING_ITEM:
                // Push takes a goods id, while Pop takes an index.
                _PushForgingItem((int)notification.Body);
                break;
            case EquipmentStrengthenNotes.STRENGTHEN_POP_FORGING_ITEM:
                _PopForgingItem((int)notification.Body);
                break;
        }
    }

    private void _PopForgingItem(int index)
    {
        if (_forgingPanelReal != null)
        {
            _forgingPanelReal.Pop(index);
        }
    }

    private void _PushForgingItem(int goodsId)
    {
        if (_forgingPanelReal != null)
        {
            _forgingPanelReal.Push(goodsId);
        }
    }

    private void _UpdateForgingPanel()
    {
        if (_forgingPanel != null)
        {
            _forgingPanel.Init();
        }
    }

    private void _ShowForgingPanel(object[] args)
    {
        if (_forgingPanel == null)
        {
            _forgingPanel = Pool.GetUI<ForgingPanel>("GUI_Forging_2");
        }
        _forgingPanel.Init(args);
    }

    private void _HideForgingPanel()
    {
        if (_forgingPanel != null)
        {
            _forgingPanel.ToClosePanel();
            // Clearing the field makes the next show fetch a new panel from the pool.
            _forgingPanel = null;
        }
    }

    private void _ShowForgingPanelReal(object[] args)
    {
        if (_forgingPanelReal == null)
        {
            GameObject go = Pool.GetUI("GUI_Forging_1");
            _forgingPanelReal = go.GetComponent<ForgingPanelReal>();

            // Places the pair side by side with a 30 gap, shifted left of the main panel's old
            // position. With main width 400, real width 300 and main x 0: total is 730, max is 400
            // and the half-difference is 165. The main panel goes to -165 and the real panel to
            // -165 + 400 + 30 = 265.
            float _totalWidth = _forgingPanel.width + _forgingPanelReal.width + 30;
            float _maxWidth = Mathf.Max(_forgingPanel.width, _forgingPanelReal.width);
            float _width = (_totalWidth - _maxWidth) / 2;
            float _posX = _forgingPanel.transform.localPosition.x - _width;
            _forgingPanel.Move(0.3f, new Vector3(_posX, 0, 0));
            _forgingPanelReal.Move(0.3f, new Vector3(_posX + _forgingPanel.width + 30, 0, 0));
            // The body must be an object array with two boxed ints; when the real panel is already
            // open, these arguments are dropped.
            _forgingPanelReal.Push((int)args[0],(int)args[1]);
        }
    }

    private void _HideForgingPanelReal()
    {
        if (_forgingPanelReal != null)
        {
            // A child sprite named toturial_imgMask is destroyed, if found, before the panel
            // closes.
            UISprite _mask = UIUtil.GetChildByName<UISprite>(_forgingPanelReal.gameObject, "toturial_imgMask");
            if (_mask != null)
            {
                GameObject.Destroy(_mask);
            }
            _forgingPanelReal.ToClosePanel();
            _forgingPanelReal = null;
            if (_forgingPanel != null)
            {
                // The main panel returns from its shifted position once the real panel is gone.
                _forgingPanel.MoveBack();
            }
        }
    }

    private void _UpdateForgingPanelReal()
    {
        if (_forgingPanelReal != null)
        {
            _forgingPanelReal.UpdateContent();
        }
    }
}
