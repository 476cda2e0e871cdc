/*
 * A modal carousel of notices. updateNotices builds the list from the notices manager, resets the
 * picture grid and the dot grid to its size, fills each item and dot with its notice and index,
 * and centers the first one. MoveTo and the end of a drag both finish in _ChangePoints, which
 * keeps the highlighted dot in step with the centered picture. The tutorial flag is off while the
 * panel exists. Closing sends the hide note so the mediator recycles the panel.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using NetProtocol;

public class NoticesPanel : Panel {
    Layout_NoticesPanel _mLayout;

    Layout_NoticesPanel _layout {
        get {
            if (_mLayout == null) {
                _mLayout = GetComponent<Layout_NoticesPanel>();
            }
            return _mLayout;
        }
    }
    protected override bool _isAlert {
        get {
            return true;
        }
    }
    protected override bool _fixDepth {
        get {
            return true;
        }
    }
    public Phalanx phalanx {
        get {
            return _layout.phalanx;
        }
    }
    
    public UIButton CancelBtn {
        get {
            return _layout.CancelBtn;
        }
    }
    
    public UIScrollView scrollView {
        get {
            return _layout.scrollView;
        }
    }
    
    public Phalanx points {
        get {
            return _layout.points;
        }
    }
    
    public UICenterOnChild imgCenterOnChild {
        get {
            return _layout.imgCenterOnChild;
        }
    }
    
    public UICenterOnChild pointCenterOnChild {
        get {
            return _layout.pointCenterOnChild;
        }
    }

    // Use this for initialization
    protected override void _Init() {
        Pool.GetComponent<UIEventListener>(CancelBtn).onClick += _OnClickClosebtn;
        scrollView.ResetPosition();
        scrollView.onDragFinished += _onDragFinish;
        // Turned back on in _Dispose.
        Toturial.toturialIsEnable = false;
    }

    void _OnClickClosebtn(GameObject go) {
        PureMVC.Patterns.Facade.Instance.SendNotification(NoticesNotes.HIDE_NOTICES_PANEL);
        Audio.PlayClickClose();
    }

    protected override void _Dispose() {
        Pool.GetComponent<UIEventListener>(CancelBtn).onClick -= _OnClickClosebtn;
        Toturial.toturialIsEnable = true;
    }

    public void updateNotices() {
        var temp = InnerNoticesManager.instance.updateNotices;
        var updateNoticesList = new List<AnouncementDown>();
        // Notices with ids 3 and 4 are held back here. Whether they are added depends on task 5016
        // below.
        for (int i = 0; i < temp.Count; i++) {
            if (temp[i].id != 3 && temp[i].id != 4) {
                updateNoticesList.Add(temp[i]);
            }
        }
        // Status 2 adds id 3, plus id 4 on an Android login. Status 1 adds only id 4. A missing
        // task or any other status adds neither.
        var logintask = TaskManager.instance.GetTaskById(5016);
        if (logintask != null) {
            if (logintask.status == 2) {
                updateNoticesList.Add(temp.Find(it => it.id == 3));
                if (GameConfig.LOGINWAY == PhonelLogin.LoginWay.Android) {
                    updateNoticesList.Add(temp.Find(it => it.id == 4));
                }
            } else if (logintask.status == 1) {
                updateNoticesList.Add(temp.Find(it => it.id == 4));
            }
        }
        // Find returns null when the manager has no notice with that id, so those entries are
        // dropped before sorting and counting.
        updateNoticesList.RemoveAll(it => it == null);
        // Sorted ascending by pic_position, so pictures and dots follow that order rather than the
        // manager's order.
        updateNoticesList.Sort((AnouncementDown a, AnouncementDown b) => a.pic_position.CompareTo(b.pic_position));
        phalanx.Reset(1, updateNoticesList.Count, updateNoticesList.Count);
        points.Reset(1, updateNoticesList.Count, updateNoticesList.Count);
        points.gameObject.SetActive(updateNoticesList.Count > 1);
        if (points.gameObject.activeSelf) {
            var tempLoaclPoints = points.transform.localPosition;
            // Moves the dot row left by half its span. For example, 3 dots with spacing 20 move it
            // by 20 * 2 / 2 = 20.
            tempLoaclPoints.x = points.transform.localPosition.x - points.spacing * (updateNoticesList.Count - 1) / 2f;
            points.transform.localPosition = tempLoaclPoints;
        }
        // Stores in the manager the sorted positions of ids 3 and 4, and gives id 3 the claim
        // button.
        for (var i = 0; i < updateNoticesList.Count; i++) {
            if (updateNoticesList[i].id == 3) {
                InnerNoticesManager.instance.phoneLoginTaskIndex1 = i;
            }else if (updateNoticesList[i].id == 4) {
                InnerNoticesManager.instance.phoneLoginTaskIndex2 = i;
            }
                Pool.GetComponent<NoticeItem>(phalanx.items[i]).UpdateImg(updateNoticesList[i],i, _HasBtn(updateNoticesList[i].id));
                Pool.GetComponent<NoticePoint>(points.items[i]).SetNoticesItem(updateNoticesList[i], i);
        }
        // With no notices nothing is centered. With one notice the dot row is hidden but still
        // filled.
        if (updateNoticesList.Count > 0) {
            MoveTo(0);
        }
    }

    private bool _HasBtn(int id) {
       return id  == 3;
    }
    /// <summary>
    /// Reads the index stored on the item the centering component settled on. If nothing is
    /// centered, or the object has no NoticeItem, the dots stay as they were.
    /// </summary>
    void _onDragFinish() {
        if (null != imgCenterOnChild.centeredObject && null != imgCenterOnChild.centeredObject.GetComponent<NoticeItem>()) {
            var index = imgCenterOnChild.centeredObject.GetComponent<NoticeItem>().index;
            _ChangePoints(index);
        }
    }

    /// <summary>
    /// Shrinks every other dot and enlarges the one at index, which must be within points.items.
    /// </summary>
    private void _ChangePoints(int index) {
        for (var i = 0; i < points.items.Count; i++) {
            if (i != index) {
                Pool.GetComponent<NoticePoint>(points.items[i]).noSelect();
            }
        }
        Pool.GetComponent<NoticePoint>(points.items[index]).onSelect();
    }

    /// <summary>
    /// Checked against the picture grid, which was reset to the same count as the dots.
    /// Out-of-range indexes, including every index when the list is empty, are ignored.
    /// </summary>
    public void MoveTo(int index) {
        if (index >= 0 && index < phalanx.items.Count) {
            imgCenterOnChild.CenterOn(phalanx.items[index].transform);
            _ChangePoints(index);
        }
    }

}
