/*
 * Popup listing defense records. UpdateTreasureRecordPanel builds one DefRecordItem per entry of
 * recordDatalist, and GetDefRecordReward marks every item whose record id matches as collected by
 * setting hasGet to 2. Closing sends a hide notification.
 */
using PureMVC.Patterns;
using UnityEngine;
using NetProtocol;


public class TreasureRecordPanel : Panel
{
    #region 界面对象
    //关闭按钮
    private UIButton _btnClose;
    //获得阵营
    private AsynPhalanx _phalax;
    #endregion

    private DefRecordData _defRecordData;

    public TreasureRecordPanel()
    {
    }

    protected override void _PreStart()
    {
        isPopup = true;
        hasMask = true;
    }

    protected override void _Init()
    {
        _InitReference();
        _InitListener();
    }

    private void _InitReference()
    {
        UIButton[] uiButtons = GetComponentsInChildren<UIButton>(true);
        _btnClose = UIUtil.GetComponentByName<UIButton>(uiButtons, "btnClose");
        // Found by the fixed child path Draggable/Container rather than by a name search.
        _phalax = gameObject.transform.FindChild("Draggable").FindChild("Container").GetComponent<AsynPhalanx>();
    }

    private void _InitListener()
    {
        Pool.GetComponent<UIEventListener>(_btnClose).onClick += _OnClickBtnClose;
    }

    private void _OnClickBtnClose(GameObject go)
    {
        Audio.PlayClickOk();
        Facade.Instance.SendNotification("HIDE_TREASURERECORDPANEL");
    }

    protected override void _Dispose()
    {
        Pool.GetComponent<UIEventListener>(_btnClose).onClick -= _OnClickBtnClose;
    }


    public void UpdateTreasureRecordPanel(DefRecordData recordData)
    {
        _defRecordData = recordData;
        // A null argument leaves the previously built list on screen.
        if (_defRecordData != null)
        {
            _phalax.Build<DefRecordItem, RecordItem>(_defRecordData.recordDatalist.Length, 1, _defRecordData.recordDatalist);
        }
    }

    public void GetDefRecordReward(long recordId)
    {
        // The loop does not stop at the first match, so every item with that id is updated.
        for (int i = 0; i < _phalax.items.Count; i++)
        {
            DefRecordItem defRecordItem = _phalax.items[i].GetComponent<DefRecordItem>();
            if (defRecordItem.data.id == recordId)
            {
                defRecordItem.data.hasGet = 2;
                // The record is assigned back to itself after hasGet changes, so any work tied to
                // setting data runs again with the new value.
                defRecordItem.data = defRecordItem.data;
            }
        }
    }
}
