/*
 * Renders one row of the spoil-allocation list, which is either a chapter header or a spoil entry,
 * from an AllocationSpoilItemData. A header row, whose spoilData is null, shows the chapter name
 * found in BookManager's drop list. A spoil row shows the goods name, the remaining and applied
 * counts, and a one-item reward icon. The allocate button passes the good and chapter ids to
 * SHOW_ALLOCATION_QUEUE_PANEL, and a coroutine started in Start refreshes a countdown label every
 * second.
 */
using UnityEngine;
using System.Collections;
using Basic;
using Basic.Managers;
using PureMVC.Patterns;
using System.Collections.Generic;

public class ManualAllocationItem : MonoBehaviour, IAsynPhalanxItem<AllocationSpoilItemData>
{
    private Layout_ManualAllocationItem _mLayout;
    private Layout_ManualAllocationItem _layout
    {
        get
        {
            if (_mLayout == null)
            {
                _mLayout = GetComponent<Layout_ManualAllocationItem>();
            }
            return _mLayout;
        }
    }
    private GameObject spoilItem { get { return _layout.spoilItem; } }
    private GameObject chapterName { get { return _layout.chapterName; } }
    private UILabel txtSpoilName { get { return _layout.txtSpoilName; } }
    private UILabel txtSpoilNum { get { return _layout.txtSpoilNum; } }
    private UILabel txtApplyNum { get { return _layout.txtApplyNum; } }
    private UILabel txtAfterTime { get { return _layout.txtAfterTime; } }
    private UIButton btnAllocation { get { return _layout.btnAllocation; } }
    private GameObject reward { get { return _layout.reward; } }
    private UILabel txtChapterName { get { return _layout.txtChapterName; } }

    private AllocationSpoilItemData _data;
    public AllocationSpoilItemData data
    {
        get { return _data; }
        set
        {
            // Assigning null clears the row's data without redrawing it; any non-null assignment
            // redraws, even when the same object is assigned again.
            if (value != _data)
            {
                _data = value;
            }
            if (_data != null)
            {
                UpdateItem();
            }
        }
    }

    void Start()
    {
        Pool.GetComponent<UIEventListener>(btnAllocation).onClick += _OnClickAllocation;
        StartCoroutine(_CountDown());
    }

    void OnDestroy()
    {
        Pool.GetComponent<UIEventListener>(btnAllocation).onClick -= _OnClickAllocation;
    }

    private void UpdateItem()
    {
        if (data.spoilData == null)
        {
            spoilItem.SetActive(false);
            chapterName.SetActive(true);
            List<TeamCopyDropMsg> dropList = BookManager.instance.GetTeamCopyDropMsg();
            // Matches by chapter id against the list held by BookManager and takes the name from
            // the first match.
            TeamCopyDropMsg dropMsg = dropList.Find(it => it.chapterId == data.chapterId);
            txtChapterName.text = dropMsg.chapterName;
        }
        else
        {
            spoilItem.SetActive(true);
            chapterName.SetActive(false);
            GoodsEntity entity = ItemManager.instance.GetGoodsEntity(data.spoilData.goodID);
            txtSpoilName.text = entity.goods_name;
            txtSpoilNum.text = OTManager.Get("gui_SD_leave", data.spoilData.spoilNum.ToString());
            txtApplyNum.text = OTManager.Get("gui_MAP_detail1", data.spoilData.applyNum.ToString());

            GoodsSpec goods = new GoodsSpec();
            goods.goodsId = data.spoilData.goodID;
            // The reward icon always shows a count of 1; the real remaining count is shown in
            // txtSpoilNum.
            goods.num = 1;
            Pool.GetComponent<NewActivityRewardItem>(reward).UpdateContent(goods);
        }
    }

    void _OnClickAllocation(GameObject go)
    {
        Audio.PlayClickOk();
        // Carries the selected good and chapter ids to the queue panel as the notification body;
        // nothing is sent to the server here.
        NetProtocol.SpoilApplyPlayerMsgUp down = new NetProtocol.SpoilApplyPlayerMsgUp();
        down.goodId = data.spoilData.goodID;
        down.chapterId = data.chapterId;
        Facade.Instance.SendNotification("SHOW_ALLOCATION_QUEUE_PANEL", down);
    }

    /// <summary>
    /// Loops until Unity stops the coroutine, which happens when the GameObject is disabled or
    /// destroyed; the label is first written one second after Start.
    /// </summary>
    IEnumerator _CountDown()
    {
        while (true)
        {
            yield return new WaitForSeconds(1f);
            _UpdateAfferTime();
        }
    }

    private void _UpdateAfferTime()
    {
        int time = TimeManager.instance.systemTime;
        // Treats systemTime as seconds and counts down the minutes left in the hour, giving 1 to
        // 60; for example, 3725 gives 3725 / 60 = 62, then 62 % 60 = 2, so 58.
        int minute = 60 - time / 60 % 60;
        txtAfterTime.text = OTManager.Get("gui_MAP_allocation", minute.ToString());
    }
}
