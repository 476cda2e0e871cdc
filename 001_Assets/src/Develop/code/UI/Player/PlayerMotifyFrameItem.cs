/*
 * One avatar-frame cell. UpdateContent stores the goods entity and its lock state and shows the
 * name, icon and lock overlay. Clicking a locked cell shows the entity's desc1 as a hint; clicking
 * any other cell asks PlayerProxy to equip that frame id through protocol 13113.
 */
using Basic.Managers;
using UnityEngine;
using PureMVC.Patterns;
using NetProtocol;

public class PlayerMotifyFrameItem : MonoBehaviour {

    private UILabel _txtFrameName;
    private UISprite _imgIconFrame;
    private UISprite _imgBlock;
    private PlayerProxy _proxy;
    private GoodsEntity _data;
    private bool _isLock;
    

    /// <summary>
    /// References and the proxy are resolved in Awake so they exist before the panel calls
    /// UpdateContent; the proxy must already be registered under PlayerProxy.NAME.
    /// </summary>
    private void Awake() {
        _InitReference();
    }

    private void _InitReference() {
        _txtFrameName = UIUtil.GetChildByName<UILabel>(gameObject, "txtFrameName");
        _imgIconFrame = UIUtil.GetChildByName<UISprite>(gameObject, "imgIconFrame");
        _imgBlock = UIUtil.GetChildByName<UISprite>(gameObject, "imgBlock");

        Pool.GetComponent<UIEventListener>(gameObject).onClick += _OnClickPlayerFrame;

        _proxy = Facade.Instance.RetrieveProxy(PlayerProxy.NAME) as PlayerProxy;
    }

    /// <summary>
    /// Relies on UpdateContent having set _data and _isLock.
    /// </summary>
    private void _OnClickPlayerFrame(GameObject go) {
        if (_isLock) {
            Hint.Show(_data.desc1);
        }else{
            _proxy.SendSetPlayerFrame(new FrameUp(_data.id));    
        }
        
        Log.Debug("this -> name = " + go.name);
    }

    /// <summary>
    /// Removes the click handler that _InitReference added.
    /// </summary>
    void OnDestroy() {
        Pool.GetComponent<UIEventListener>(gameObject).onClick -= _OnClickPlayerFrame;
    }

    public void UpdateContent(GoodsEntity ge, bool isLock) {
        _data = ge;
        _isLock = isLock;
        _txtFrameName.text = _data.goods_name;
        _imgIconFrame.spriteName = ge.icon;
        
        // The lock overlay is visible exactly when the cell is locked.
        if (_isLock) {
            _imgBlock.gameObject.SetActive(true);
        }else{
            _imgBlock.gameObject.SetActive(false);
        }
    }
}
