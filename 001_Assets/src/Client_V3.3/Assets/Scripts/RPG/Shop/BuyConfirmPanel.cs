/*
 * A confirm dialog: ConfirmInfo sets the text and callbacks, OnClickBuy runs the confirm callback
 * and then closes without running cancel, and OnClickClose runs cancel, if one is set, before
 * closing.
 */
using System;
using UnityEngine;

public class BuyConfirmPanel : Panel
{
    private Layout_BuyConfirmPanel _mLayout;
    /// <summary>
    /// Fetches the layout component on first access and caches it for later calls.
    /// </summary>
    private Layout_BuyConfirmPanel _layout
    {
        get
        {
            if (_mLayout == null)
            {
                _mLayout = base.GetComponent<Layout_BuyConfirmPanel>();
            }
            return _mLayout;
        }
    }
    public UILabel content { get { return _layout.content; } }


    System.Action confirm, cancel;
    public void OnClickBuy()
    {
        confirm();
        // Cancel is cleared first so the close that follows does not run it as well.
        cancel = null;
        OnClickClose();
    }
    public void OnClickClose() 
    {
        Audio.PlayClip("Close");
        if (cancel != null) cancel();
        ToClosePanel();
    }

    public void ConfirmInfo(string _text,System.Action _confirm,System.Action _cancel=null)
    {
        content.text = _text;
        confirm = _confirm;
        cancel = _cancel;
        
    }
}
