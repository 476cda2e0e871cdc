/*
 * Shows a popup grid with one SystemLanguageSettingItem for each language template. Clicking the
 * mask or the close button asks SetupMediator to hide and recycle the panel.
 */
using PureMVC.Patterns;
using UnityEngine;

public class SystemLanguageSetting : Panel
{
    private Transform _conScroll;
    private PhalanxBox _phalanx;
    private UIButton _btnClose;

    public static bool canSetLanguage = true;

    protected override void _PreStart()
    {
        isPopup = true;
        hasMask = true;
    }

    protected override void _Init()
    {
        _InitReference();
        
        Pool.GetComponent<UIEventListener>(Mask).onClick += _OnExit;
        Pool.GetComponent<UIEventListener>(_btnClose).onClick += _OnExit;
        
        _UpdateContent();
    }

    protected override void _Dispose()
    {
        // Removes the handlers that _Init added, so a reused panel does not fire _OnExit twice.
        Pool.GetComponent<UIEventListener>(Mask).onClick -= _OnExit;
        Pool.GetComponent<UIEventListener>(_btnClose).onClick -= _OnExit;
    }

    private void _OnExit(GameObject go)
    {
        Facade.Instance.SendNotification(SetupNotes.HIDE_LANGUAGE_SETTING);
    }
    
    
    private void _InitReference()
    {
        _conScroll = UIUtil.GetChildByName<Transform>(gameObject, "conScroll");
        _phalanx = UIUtil.GetChildByName<PhalanxBox>(gameObject, "conList", true);
        _btnClose = UIUtil.GetChildByName<UIButton>(gameObject, "btnClose", true);
    }

    private void _UpdateContent()
    {
        LanguageTplItem[] arrayData = TPLManager.instance.languageTplItem;
        // With no language templates the grid is never built and the panel stays empty.
        if (arrayData == null)
        {
            return;
        }
        int total = arrayData.Length;
        // The row count is total divided by columns, rounded up. For example, 7 languages with 3
        // columns give (7-1)/3+1 = 3 rows.
        _phalanx.Reset((total - 1) / _phalanx.maxColumns + 1, _phalanx.maxColumns, total);
        _phalanx.template.SetActive(false);
        
        // Grid item i is filled from template i, so this relies on Reset producing no more items
        // than arrayData holds.
        for (int i = 0; i < _phalanx.items.Count; i++)
        {
            Pool.GetComponent<SystemLanguageSettingItem>(_phalanx.items[i]).UpdateContent(arrayData[i]);
        }
    }
}
