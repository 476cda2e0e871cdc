/*
 * Shows one entry of the forging chain and reports clicks on it. UpdateContent records the entry's
 * index and fills the icon, foreground and part sprites from a goods entity, and a click sends
 * "STRENGTHEN_POP_FORGING_ITEM" with that index. The layout component is looked up on first use
 * and cached. The click handler is added in Start and removed in OnDestroy.
 */
using UnityEngine;

using PureMVC.Interfaces;

public class ForgingChainSlot : MonoBehaviour
{
    private Layout_ForgingChainSlot _mLayout;
    private Layout_ForgingChainSlot _layout
    {
        get
        {
            if (this._mLayout == null)
            {
                this._mLayout = GetComponent<Layout_ForgingChainSlot>();
            }

            return this._mLayout;
        }
    }

    public UISprite spriteForeground { get { return _layout.spriteForeground; } }
    public UISprite spriteIcon { get { return _layout.spriteIcon; } }
    public UISprite spritePart { get { return _layout.spritePart; } }
    public UISprite spriteSelectingIcon { get { return _layout.spriteSelectingIcon; } }

    private int _index;

    void Start()
    {
        Pool.GetComponent<UIEventListener>(this).onClick += _OnClickSelf;
    }

    void OnDestroy()
    {
        Pool.GetComponent<UIEventListener>(this).onClick -= _OnClickSelf;
    }

    public void UpdateContent(int idx, GoodsEntity entity)
    {
        // The index is the entry's position in the panel's whole chain list, not its visible slot
        // number.
        _index = idx;
        UIUtil.SetItemSprite(spriteIcon, spriteForeground, spritePart, entity);
    }

    public void MakeSelected()
    {

    }

    public void CancelSelecting()
    {

    }

    private void _OnClickSelf(GameObject go)
    {
        Log.Debug("clicked forging chain item: " + _index);
        PureMVC.Patterns.Facade.Instance.SendNotification("STRENGTHEN_POP_FORGING_ITEM", _index);
    }
}
