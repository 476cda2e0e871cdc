/*
 * Shows the guild's spoil-distribution history as a scrolling list, and closes through the guild
 * mediator. UpdateContent builds one DistributionRecordItem per record. Assigning an item's data
 * property redraws that row from the record's time, receiver, allocator and goods. Closing only
 * sends HIDE_DISTRIBUTION_RECORD_PANEL, and GuildMediator then recycles the panel.
 */
using System;
using Basic.Managers;
using NetProtocol;
using PureMVC.Patterns;
using UnityEngine;

// The records of the guild's spoils given out (GUI_DistributionRecordPanel, 30209): a row a spoil given
// (DistributionRecordItem); CancelBtn closes it.
public class DistributionRecordPanel : Panel
{
    private Layout_DistributionRecordPanel _mLayout;

    /// <summary>
    /// The layout is fetched on first use and cached, so it must sit on the same GameObject as the
    /// panel.
    /// </summary>
    private Layout_DistributionRecordPanel _layout
    {
        get
        {
            if (_mLayout == null) _mLayout = GetComponent<Layout_DistributionRecordPanel>();
            return _mLayout;
        }
    }

    protected override void _Init()
    {
        Pool.GetComponent<UIEventListener>(_layout.CancelBtn).onClick += _OnClickClose;
    }

    /// <summary>
    /// Removes the same handler from the same listener that _Init subscribed.
    /// </summary>
    protected override void _Dispose()
    {
        Pool.GetComponent<UIEventListener>(_layout.CancelBtn).onClick -= _OnClickClose;
    }

    /// <summary>
    /// records must not be null, since its Length is read. Each call rebuilds the list and scrolls
    /// it back to its start.
    /// </summary>
    public void UpdateContent(DistributionRecordDataDown[] records)
    {
        _layout.phalanx.Build<DistributionRecordItem, DistributionRecordDataDown>(records.Length, 1, records);
        _layout.scrollView.ResetPosition();
    }

    private void _OnClickClose(GameObject go)
    {
        Audio.PlayClickOk();
        Facade.Instance.SendNotification(GuildNotes.HIDE_DISTRIBUTION_RECORD_PANEL);
    }
}

// A spoil given: to whom, the day and time, by whom (or by the system: no allocator), the goods and their number.
public class DistributionRecordItem : MonoBehaviour, IAsynPhalanxItem<DistributionRecordDataDown>
{
    private DistributionRecordDataDown _data;

    public DistributionRecordDataDown data
    {
        get { return _data; }
        // Only a non-null record redraws the row. Assigning null clears the field but leaves the
        // old text on screen.
        set
        {
            _data = value;
            if (_data != null) _UpdateItem();
        }
    }

    private void _UpdateItem()
    {
        Layout_DistributionRecordItem layout = GetComponent<Layout_DistributionRecordItem>();
        DateTime time = TimeManager.instance.GetTime(_data.allocationTime);
        layout.txtPlayerName.text = _data.receiverName;
        // Month and day go to the localized format as plain numbers. The time uses 24-hour HH:mm,
        // so 9:05 in the evening reads 21:05.
        layout.txtMonthDay.text = OTManager.Get("gui_DR_month_day", time.Month.ToString(), time.Day.ToString());
        layout.txtTime.text = time.ToString("HH:mm");
        // An allocatorId of 0 means no allocator, so the system label shows in place of the
        // allocator's name.
        layout.txtAllocatorName.gameObject.SetActive(_data.allocatorId != 0);
        layout.txtSystem.gameObject.SetActive(_data.allocatorId == 0);
        // The allocator text is set even when its label is hidden.
        layout.txtAllocatorName.text = OTManager.Get("gui_DR_allocator", _data.allocatorName);
        Pool.GetComponent<NewActivityRewardItem>(layout.reward).UpdateContent(new GoodsSpec { goodsId = _data.goodId, num = _data.goodNum });
    }
}
