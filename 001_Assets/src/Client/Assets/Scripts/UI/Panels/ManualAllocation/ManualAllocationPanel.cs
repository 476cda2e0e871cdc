/*
 * Shows spoils awaiting manual allocation, grouped by chapter. _Init wires the close button and
 * sends messages 30301 and 30206 with no payload. UpdateView later receives SpoilsData and
 * refreshes the drop list from BookManager. It then flattens the data into header and spoil rows,
 * builds the AsynPhalanx from them and resets the scroll position.
 */
using UnityEngine;
using Basic;
using Basic.Managers;
using PureMVC.Patterns;
using System.Collections.Generic;

public class ManualAllocationPanel : Panel
{
    private Layout_ManualAllocationPanel _mLayout;
    private Layout_ManualAllocationPanel _layout
    {
        get
        {
            if (_mLayout == null)
            {
                _mLayout = GetComponent<Layout_ManualAllocationPanel>();
            }
            return _mLayout;
        }
    }

    public UIButton btnClose { get { return _layout.CancelBtn; } }

    AsynPhalanx phalanx { get { return _layout.phalanx; } }
    UIScrollView _scrollView { get { return _layout.scrollView; } }

    List<TeamCopyDropMsg> dropList = new List<TeamCopyDropMsg>();
    List<AllocationSpoilItemData> itemDataList = new List<AllocationSpoilItemData>();

    protected override void _Init()
    {
        Pool.GetComponent<UIEventListener>(btnClose).onClick += _OnClickBtnClose;
        ProtocolManager.Send(30301, null);
        ProtocolManager.instance.SendMessage(30206, null);
    }

    protected override void _Dispose()
    {
        Pool.GetComponent<UIEventListener>(btnClose).onClick -= _OnClickBtnClose;
    }

    private void _OnClickBtnClose(GameObject go)
    {
        Audio.PlayClickOk();
        Facade.Instance.SendNotification("HIDE_MANUAL_ALLOCATION_PANEL");
    }

    public void UpdateView(NetProtocol.SpoilsData down)
    {
        // Refreshed before flattening because _AnalysisItemDatas reads dropList rather than
        // BookManager directly.
        dropList = BookManager.instance.GetTeamCopyDropMsg();
        _AnalysisItemDatas(down);
        phalanx.Build<ManualAllocationItem, AllocationSpoilItemData>(itemDataList.Count, 1, itemDataList.ToArray());
        _scrollView.ResetPosition();
    }

    private void _AnalysisItemDatas(NetProtocol.SpoilsData down)
    {
        // Cleared first, so null input yields an empty list instead of the previous rows.
        itemDataList.Clear();
        NetProtocol.GetTeamCopyDetailDataDown[] chapterDetail = BookManager.instance.teamCopyChapterData;
        if (down == null || dropList == null || chapterDetail == null)
            return;
        for (int i = 0; i < dropList.Count; i++)
        {
            for (int j = 0; j < chapterDetail.Length; j++)
            {
                // Only chapters present in teamCopyChapterData are listed, in dropList order; the
                // break below stops at the first matching detail entry.
                if (dropList[i].chapterId == chapterDetail[j].chapterId)
                {
                    //划分章节
                    AllocationSpoilItemData chapter = new AllocationSpoilItemData();
                    chapter.chapterId = dropList[i].chapterId;
                    chapter.spoilData = null;
                    //添加道具
                    bool HasItem = false;
                    for (int n = 0; n < down.spoilDatas.Length; n++)
                    {
                        for (int m = 0; m < dropList[i].goodIds.Length; m++)
                        {
                            // A spoil is listed when its good belongs to this chapter and its
                            // count is above zero, and the break keeps one spoil from being added
                            // twice. For example, goodIds [101, 102] with spoils {101, 2}, {102,
                            // 0} and {103, 5} give a header and then a row for 101.
                            if (down.spoilDatas[n].goodID == dropList[i].goodIds[m] && down.spoilDatas[n].spoilNum > 0)
                            {
                                if (!HasItem)
                                {
                                    HasItem = true;
                                    itemDataList.Add(chapter);
                                }

                                AllocationSpoilItemData item = new AllocationSpoilItemData();
                                item.chapterId = dropList[i].chapterId;
                                item.spoilData = down.spoilDatas[n];
                                itemDataList.Add(item);
                                break;
                            }
                        }
                    }
                    break;
                }
            }
        }
    }
}

/// <summary>
/// One list row: a null spoilData marks a chapter header, and otherwise the row is a spoil
/// belonging to that chapter.
/// </summary>
public class AllocationSpoilItemData
{
    public int chapterId;
    public SpoilData spoilData;
}
