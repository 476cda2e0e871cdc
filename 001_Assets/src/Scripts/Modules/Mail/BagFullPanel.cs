/*
 * Bag-full dialog whose OK and Cancel buttons both return the panel object to the pool. The
 * buttons come from Layout_BagFullPanel.
 */
using UnityEngine;

public class BagFullPanel : Panel
{
    private Layout_BagFullPanel _mLayout;
    private Layout_BagFullPanel _layout
    {
        get 
        {
            if(_mLayout == null)
            {
                _mLayout = GetComponent<Layout_BagFullPanel>();
            }
            return _mLayout;
        }
    }
    public UIButton btnOK
    {
        get 
        {
            return _layout.btnOK;
        }
    }
    public UIButton btnCancel
    {
        get 
        {
            return _layout.btnCancel;
        }
    }
    /// <summary>
    /// Click handlers are added here and removed in _Dispose, which keeps them paired when the
    /// pooled panel is reused.
    /// </summary>
    protected override void _Init()
    {
        Pool.GetComponent<UIEventListener>(btnOK).onClick += _OnClickBtnOK;
        Pool.GetComponent<UIEventListener>(btnCancel).onClick += _OnClickBtnCancel;
    }
    void _OnClickBtnCancel(GameObject go)
    {
        // Recycling through the pool closes the dialog; no other action is taken.
        Pool.Recycle(gameObject);
    }
    void _OnClickBtnOK(GameObject go)
    {
        Pool.Recycle(gameObject);
    }
    protected override void _Dispose()
    {
        Pool.GetComponent<UIEventListener>(btnOK).onClick -= _OnClickBtnOK;
        Pool.GetComponent<UIEventListener>(btnCancel).onClick -= _OnClickBtnCancel;
    }
}
