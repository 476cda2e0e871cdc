/*
 * Shows the PVP proxy's notice text, then after the given delay in seconds returns its own
 * GameObject to the pool. The layout component is looked up once and cached.
 */
using UnityEngine;
using PureMVC.Patterns;
using NetProtocol;
using Basic.Managers;
using PureMVC.Interfaces;

public class PVPBuyNoticePanel : Panel 
{
    Layout_PVPBuyNoticePanel _mLayout;
    /// <summary>
    /// Looked up on first access and cached after that.
    /// </summary>
    private Layout_PVPBuyNoticePanel _layout
    {
        get
        {
            if (_mLayout == null)
            {
                _mLayout = GetComponent<Layout_PVPBuyNoticePanel>();
            }

            return _mLayout;
        }
    }

    public PVPProxy proxy
    {
        get
        {
            return Facade.Instance.RetrieveProxy(PVPProxy.NAME) as PVPProxy;
        }
    }

    public UILabel txtNotice
    {
        get
        {
            return _layout.txtNotice;
        }
    }

    public void ShowNotice(float time)
    {
        txtNotice.text = proxy.notice;

        // Invoke finds the method by its string name, so renaming _DestorySelf without updating
        // this string stops the recycle from happening.
        Invoke("_DestorySelf", time);
    }

    void _DestorySelf()
    {
        Log.Debug("删除自身");
        Pool.Recycle(this.gameObject);
    }
}
