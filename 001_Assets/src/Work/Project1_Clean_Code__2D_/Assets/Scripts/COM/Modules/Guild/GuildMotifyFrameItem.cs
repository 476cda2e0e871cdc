/*
 * One selectable guild frame in the frame picker. UpdateContent stores the goods entry and lock
 * flag, then shows the frame's name, its icon and, when locked, the block overlay. Clicking a
 * locked frame shows the entry's desc1 as a hint, while clicking an unlocked one writes its id
 * into the proxy's tempSettingData and asks for the frame panel to hide.
 */
using UnityEngine;
using PureMVC.Patterns;

public class GuildMotifyFrameItem : MonoBehaviour
{
    private UILabel _txtFrameName;
    private UISprite _imgIconFrame;
    private UISprite _imgBlock;

    GuildProxy _proxy;
    GoodsEntity _data;
    bool _isLock;

    void Awake()
    {
        _InitReference();
    }

    void _InitReference()
    {
        _txtFrameName = UIUtil.GetChildByName<UILabel>(gameObject, "txtFrameName");
        _imgIconFrame = UIUtil.GetChildByName<UISprite>(gameObject, "imgIconFrame");
        _imgBlock = UIUtil.GetChildByName<UISprite>(gameObject, "imgBlock");
        Pool.GetComponent<UIEventListener>(gameObject).onClick += _OnClickPlayerFrame;
        _proxy = Facade.Instance.RetrieveProxy(GuildProxy.NAME) as GuildProxy;
    }

    private void _OnClickPlayerFrame(GameObject go)
    {
        // A null entry makes the item ignore clicks.
        if (_data == null)
        {
            return;
        }
        if (_isLock)
        {
            Hint.Show(_data.desc1);
        }
        else
        {
            _proxy.tempSettingData.guildFrameId = _data.id;
            Facade.Instance.SendNotification("HIDE_GUILD_MOTIFY_FRAME");
        }
        Log.Debug("this -> name = " + go.name);
    }

    void OnDestroy()
    {
        Pool.GetComponent<UIEventListener>(gameObject).onClick -= _OnClickPlayerFrame;
    }

    public void UpdateContent(GoodsEntity ge, bool isLock)
    {
        _data = ge;
        // With a null entry the previous name, icon and lock state are left untouched.
        if (_data == null)
        {
            return;
        }
        _isLock = isLock;

        _txtFrameName.text = _data.goods_name;
        _imgIconFrame.spriteName = ge.icon;
        if (_isLock)
        {
            _imgBlock.gameObject.SetActive(true);
        }
        else
        {
            _imgBlock.gameObject.SetActive(false);
        }
    }
}
