/*
 * Unlock notice panel: PlayerLevelUpPanel fills it through UpdateOpenLimitFunctionPanel, _Opened
 * turns on the child effect found during init, and a mask click returns the panel to the pool.
 */
using Basic.Managers;
using UnityEngine;
using JsonFx.Json;

public class OpenLimitFunctionPanel : Panel
{
    private Layout_OpenLimitFunctionPanel _mLayout;

    /// <summary>
    /// Looks the layout up lazily and caches it; a null result is retried on the next access.
    /// </summary>
    private Layout_OpenLimitFunctionPanel _layout
    {
        get
        {
            if(_mLayout == null)
            {
                _mLayout = GetComponent<Layout_OpenLimitFunctionPanel>();
            }
            return _mLayout;
        }
    }


    private Component _openFx;

    public UILabel txtDes
    {
        get
        {
            return _layout.txtDes;
        }
    }

    public UISprite imgIcon
    {
        get
        {
            return _layout.imgIcon;
        }

    }

    protected override void _Init()
    {
        _openFx = UIUtil.GetChildByName<Component>(gameObject,"jiesuo_xingongneng");
        // Paired with the -= in _Dispose so the handler is removed when the panel is disposed.
        Pool.GetComponent<UIEventListener>(Mask).onClick += _OnClickMask;
    }

    protected override void _Opened()
    {
        _openFx.gameObject.SetActive(true);
    }

    protected override void _Dispose()
    {
        Pool.GetComponent<UIEventListener>(Mask).onClick -= _OnClickMask;
    }

    private void _OnClickMask(GameObject go)
    {
        Pool.Recycle(gameObject);
    }

    /// <summary>
    /// des becomes the label text and icon is used as the sprite name.
    /// </summary>
    public void UpdateOpenLimitFunctionPanel(string des,string icon)
    {
        txtDes.text = des;
        imgIcon.spriteName = icon;
    }
}
