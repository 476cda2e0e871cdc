/*
 * Shows one entry in the language grid. UpdateContent fills in a template's name and icon, and a
 * click requests that language. The proxy's canSetLanguage flag is a lock shared by every item.
 * The first click clears it, waits 0.5 s, sends the request, waits 1 s more, hides the language
 * panel and sets the flag back. Clicks during those 1.5 s are ignored.
 */
using System.Collections;
using Basic.Managers;
using PureMVC.Patterns;
using UnityEngine;

public class SystemLanguageSettingItem : MonoBehaviour
{
    private UILabel _txtLanName;
    private UISprite _imgIconFrame;
    private UISprite _imgIcon;

    private LanguageTplItem _data;
    private SetupProxy _proxy;
    
    private void Awake()
    {
        _InitReference();
        Pool.GetComponent<UIEventListener>(gameObject).onClick += _OnClick;
        _proxy = Facade.Instance.RetrieveProxy(SetupProxy.NAME) as SetupProxy;
    }

    private void OnDestroy()
    {
        Pool.GetComponent<UIEventListener>(gameObject).onClick -= _OnClick;
    }

    private void _OnClick(GameObject go)
    {
        if (_proxy.canSetLanguage)
        {
            _proxy.canSetLanguage = false;
            Hint.Show(OTManager.Get("hint_loading"));
            StartCoroutine(_CloseSetPanel());
        }
    }

    private IEnumerator _CloseSetPanel()
    {
        yield return new WaitForSeconds(0.5f);
        // The id comes from the template that UpdateContent stored and is narrowed to short for
        // the request.
        _proxy.SendSetLanguage((short)_data.id);
        yield return new WaitForSeconds(1.0f);
        Facade.Instance.SendNotification(SetupNotes.HIDE_LANGUAGE_SETTING);
        _proxy.canSetLanguage = true;
    }
    
    

    private void _InitReference()
    {
        _txtLanName = UIUtil.GetChildByName<UILabel>(gameObject, "txtLanName");
        _imgIconFrame = UIUtil.GetChildByName<UISprite>(gameObject, "imgIconFrame");
        _imgIcon = UIUtil.GetChildByName<UISprite>(gameObject, "imgIcon");
    }

    public void UpdateContent(LanguageTplItem data)
    {
        _data = data;
        // With null data the label and icon keep their previous values.
        if (_data == null)
        {
            return;
        }

        _txtLanName.text = _data.name;
        _imgIcon.spriteName = _data.icon;
    }
}
