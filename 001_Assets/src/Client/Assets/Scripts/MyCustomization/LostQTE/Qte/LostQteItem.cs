/*
 * Holds the QTE template row for one item in the list and flags a drag in progress on QTEManager
 * whenever the item is dragged.
 */
using UnityEngine;

public class LostQteItem : MonoBehaviour
{
    #region UIComponent
    private Layout_LostQteItem _mLayout;
    private Layout_LostQteItem _layout
    {
        get
        {
            if (_mLayout == null)
            {
                _mLayout = GetComponent<Layout_LostQteItem>();
            }
            return _mLayout;
        }
    }
    public UISprite QteIcon { get { return _layout.QteIcon; } }
    public GameObject QteFX { get { return _layout.QteFX; } }
    public bool HasQteSkill { get { return _layout.HasQteSkill; }}
    #endregion

    private QteTplItem _qteTplItem;
    public QteTplItem qteTplItem
    {
        get
        {
            return _qteTplItem;
        }
        set
        {
            _qteTplItem = value;
        }
    }

    public bool canClick;   //can you click the qte

    #region mono method
    void Awake()
    {
        // The drag handler is added in Awake and removed in OnDestroy, so it lives as long as the
        // object.
        Pool.GetComponent<UIEventListener>(gameObject).onDrag += _OnDrag;
    }
    void OnDestroy()
    {
        Pool.GetComponent<UIEventListener>(gameObject).onDrag -= _OnDrag;
    }
    #endregion

    private void _OnDrag(GameObject go, Vector2 delta)
    {
        // Only sets IsDrag to true; clearing it again is left to other code.
        if (!QTEManager.Instance.IsDrag)
        {
            QTEManager.Instance.IsDrag = true;
        }
    }
}
