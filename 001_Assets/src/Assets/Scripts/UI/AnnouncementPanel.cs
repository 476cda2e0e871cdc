/*
 * Builds the announcement list from AnnouncementManager's entries. setData counts the entries
 * whose time window contains now and resets the paging grid with that count. It then fills each
 * grid item with the active entries sorted by pic_position. The close button sends
 * HIDE_ANNOUNCEMENT_PANEL so the mediator recycles the panel, and opening and closing push and pop
 * the same town UI state.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using System.Collections.Generic;

using PureMVC.Patterns;

public class AnnouncementPanel : Panel {

    private Layout_AnnouncementPanel _mLayout;

	private Layout_AnnouncementPanel _layout {
		get {
			if (_mLayout == null) {
				_mLayout = GetComponent<Layout_AnnouncementPanel>();

			}
			return _mLayout;
		}
	}

	public Phalanx page {
		get { return _layout.page; }
	}

	public UIButton close {
		get { return _layout.close; }
	}

	protected override void _Init() {
		Pool.GetComponent<UIEventListener>(close).onClick += OnClickClose;
        // This push is matched by the pop in OnClickClose, so the town UI returns to its earlier
        // state when the list closes.
        Facade.Instance.SendNotification("PUSH_TOWNUI_STATE", TownUIBase.State.Bar_Menu_DisableTask);
	}

	private void OnClickClose(GameObject go){
		Facade.Instance.SendNotification(AnnouncementNotes.HIDE_ANNOUNCEMENT_PANEL);
		Audio.PlayClickClose();
        Facade.Instance.SendNotification("POP_TOWNUI_STATE", TownUIBase.State.Bar_Menu_DisableTask);
    }

	protected override void _Dispose() {
		Pool.GetComponent<UIEventListener>(close).onClick -= OnClickClose;
	}

    public void setData() {
        int count = _JudgeCount(AnnouncementManager.instance.annouTpl);
        page.Reset(AnnouncementManager.instance.annouTpl.Count, 1, count);
        List<AnnouncementTplItem> annouList = _SortValue(AnnouncementManager.instance.annouTpl);
        // Grid items are filled by index from the filtered, sorted list.
        for (int i = 0; i < page.items.Count; i ++) {
            Pool.GetComponent<AnnouncementIcon>(page.items[i]).UpdateItem(annouList[i]);
        }
    }

	private bool _JudgeTime(string beginTime, string endTime){
		
		// Convert.ToDateTime parses with the current culture and throws FormatException on text it
		// cannot read.
		DateTime beginTimer = Convert.ToDateTime(beginTime);
		DateTime endTimer = Convert.ToDateTime(endTime);

		DateTime dateTime = DateTime.Now;

		// Both bounds are exclusive: for a window of 10:00 to 12:00, a current time of exactly
		// 10:00 or 12:00 gives false.
		if(dateTime > beginTimer && dateTime < endTimer){

			return true;
		}else{
			return false;
		}
		
	}

	private int _JudgeCount(List<AnnouncementTplItem> annouList){
		int count = 0;
		for(int i=0; i<annouList.Count; i++){
			if(_JudgeTime(annouList[i].begintime, annouList[i].endtime)){
				count++;
			}
		}
		return count;
	}

	private List<AnnouncementTplItem> _SortValue(List<AnnouncementTplItem> annouList) {
        List<AnnouncementTplItem> annouRes = new List<AnnouncementTplItem>();
		
		
        for (int i = 0; i < annouList.Count; i ++) {
			if(_JudgeTime(annouList[i].begintime, annouList[i].endtime)){
				annouRes.Add(annouList[i]);
			}
        }
        // Sorts ascending by pic_position; List.Sort is not stable, so entries with equal
        // positions may come out in either order.
        annouRes.Sort(delegate(AnnouncementTplItem a, AnnouncementTplItem b) {
            if (a.pic_position > b.pic_position) {
                return 1;
            } else if (a.pic_position == b.pic_position) {
                return 0;
            } else {
                return -1;
            }
        });
        return annouRes;
    }

}
