/*
 * Holds horn data for the view. It keeps the last few system notices twice, as rendered text in
 * txtSave and as raw records in noticeInfo, plus a queue of barrage strings in barrageTxts that
 * the panels drain. Listeners added in OnRegister and removed in OnRemove feed it. A system notice
 * is rendered and appended, and an added notice is queued while the town horn object is switched
 * on. A language change re-renders every stored record and sends UPDATE_NOTICE.
 */
using System;
using System.Collections.Generic;
using Basic.Managers;
using PureMVC.Patterns;
using NetProtocol;

public class HornProxy : Proxy {
	public static string NAME = "HornProxy";
	
	public string txtHorn;
	
	public List<string> txtSave =new List<string>();
    public List<string> barrageTxts = new List<string>();
    public List<System_noticeDown> noticeInfo = new List<System_noticeDown>();
	
	private int i =4;

	private bool switched = true;

	public HornProxy():base(NAME){

    }

	public override void OnRegister()
	{
		EventManager.AddListener<Action> (HornManager.instance, "SYSTEM_NOTICE", _OnHornUpdates);
		EventManager.AddListener<Action> (PlayerManager.instance, "UPDATE_LANGUAGE", _OnUpdateLanguage);
        EventManager.AddListener<Action<string>>(HornManager.instance, "ADD_NOTICE", _OnHornAddNotice);
	}

    private void _OnHornAddNotice(string obj) {
        barrageTxts.Add(obj);
        // The horn object is activated only when both the town panel and its horn exist.
        if(UIUtil.GetPanel<TownUI>() != null) {
            if(UIUtil.GetPanel<TownUI>().horn != null)
                UIUtil.GetPanel<TownUI>().horn.SetActive(true);
        }
    }

    void _OnUpdateLanguage() {
        // Rebuilds txtSave from noticeInfo so both lists keep the same order, now rendered in the
        // new language.
        txtSave.Clear();
        foreach (var item in noticeInfo) {
            string txt = string.Empty;
            txt = ParseNotice(item);
            txtSave.Add(txt);
        }
        SendNotification(HornNotes.UPDATE_NOTICE);
    }

    /// <summary>
    /// A notice_id of 0 means the first parameter is already the finished text. Otherwise the
    /// template content has #1 to #3 replaced in turn. #1 becomes the raw first parameter. #2
    /// becomes a hero name for types 2 and 4, the raw value for type 5, and a localized string for
    /// other types. #3 becomes the raw value for type 2 and a hero name for other types. Hero
    /// parameters must parse as ints, and any parameters past the third are ignored.
    /// </summary>
    string ParseNotice(NetProtocol.System_noticeDown source) {
        if(source.notice_id == 0) {
            return source.notice_params[0];
        }
        string des = null;
        var NoticeTemp = HornManager.instance.GetHorn(source.notice_id);
        des = NoticeTemp.content;
        for (int j = 0; j < source.notice_params.Length; j++) {
            switch (j + 1) {
                case 1:
                    des = des.Replace("#" + (j + 1), source.notice_params[j].ToString());
                    break;
                case 2:
                    if (NoticeTemp.type == 2 || NoticeTemp.type == 4) {
                        des = des.Replace("#" + (j + 1), HeroManager.instance.GetHeroTplItem(int.Parse(source.notice_params[j])).name);
                    }
                    else if (NoticeTemp.type == 5) {
                        des = des.Replace("#" + (j + 1), source.notice_params[j].ToString());
                    }
                    else {
                        des = des.Replace("#" + (j + 1), OTManager.Get(source.notice_params[j].ToString()));
                    }
                    break;
                case 3:
                    if (NoticeTemp.type == 2) {
                        des = des.Replace("#" + (j + 1), source.notice_params[j].ToString());
                    }
                    else {
                        des = des.Replace("#" + (j + 1), HeroManager.instance.GetHeroTplItem(int.Parse(source.notice_params[j])).name);
                    }
                    break;
            }
        }
        return des;
    }

    void UpdateHornTxt(string txt) {
        if (null != txt ) {
            // Caps both lists at five. With both at five, _OnHornUpdates has already grown
            // noticeInfo to six. Trimming then takes txtSave to four and noticeInfo to five, and
            // the add brings txtSave back to five.
            if (null != txtSave &&  txtSave.Count >= 5) {
				txtSave.RemoveAt(0);
                if(noticeInfo.Count >= 5)
                    noticeInfo.RemoveAt(0);
            }
			txtSave.Add(txt);
		}
	}
	
	private void _OnHornUpdates() {
        string txt = ParseNotice(HornManager.instance.horn);
        noticeInfo.Add(HornManager.instance.horn);
        UpdateHornTxt(txt);
	}
	public override void OnRemove() {
		EventManager.RemoveListener<Action> (HornManager.instance, "SYSTEM_NOTICE", _OnHornUpdates);
		EventManager.RemoveListener<Action> (PlayerManager.instance, "UPDATE_LANGUAGE", _OnUpdateLanguage);
        EventManager.RemoveListener<Action<string>>(HornManager.instance, "ADD_NOTICE", _OnHornAddNotice);

    }
}
