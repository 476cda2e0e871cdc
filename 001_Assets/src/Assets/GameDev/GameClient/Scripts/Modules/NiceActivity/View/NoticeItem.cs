/*
 * Shows one notice picture in the notices carousel, with a claim button that shows only when asked
 * for. UpdateImg stores the notice and its position, then starts a coroutine that hides the
 * picture and downloads it from the host plus the notice's relative path. The picture is shown
 * again only if the download had no error. The panel reads the stored index back after a drag to
 * decide which dot to highlight.
 */
using UnityEngine;
using System.Collections;
using NetProtocol;

public class NoticeItem : MonoBehaviour {
    Layout_NoticeItem _mLayout;
    private int _index;
    Layout_NoticeItem _layout {
        get {
            if (_mLayout == null) {
                _mLayout = GetComponent<Layout_NoticeItem>();
            }
            return _mLayout;
        }
    }
    public UITexture img {
        get {
            return _layout.img;
        }
    }
    public UIButton btnClaim {
        get {
            return _layout.btnClaim;
        }
    }
    private AnouncementDown _innerNoticesDown;

    public int index {
        get { return _index; }
    }
    void Start() {
        // Assigning with = replaces any other click handler on the button rather than adding to
        // it.
        Pool.GetComponent<UIEventListener>(btnClaim).onClick = _OnClickClaimBtn;
    }
    public void UpdateImg(AnouncementDown innerNoticesDown,int index,bool btnClaimActive = false) {
        _innerNoticesDown = innerNoticesDown;
        _index = index;
        btnClaim.gameObject.SetActive(btnClaimActive);
        // Started on the engine instance rather than on this component. If the download fails, the
        // picture stays hidden.
        Engine.Instance.StartCoroutine(_loadImg());
    }

    IEnumerator _loadImg() {
        var down = _innerNoticesDown;
        var url= GameConfig.HOST + down.pic_url;
        img.gameObject.SetActive(false);
        WWW www = new WWW(url);
        yield return www;
        if (string.IsNullOrEmpty(www.error)) {
           img.mainTexture = www.texture;
           img.gameObject.SetActive(true);
        }
    }

    /// <summary>
    /// For task 5016, status 2 grays and disables the button and then finishes the task. Status 1
    /// shows an alert. A missing task or any other status does nothing.
    /// </summary>
    public void _OnClickClaimBtn(GameObject go) {
        var task = TaskManager.instance.GetTaskById(5016);
        if (task != null) {
            if (task.status == 2) {
                UIUtil.SetButtonColor(btnClaim, UIUtil.GrayColor);
                btnClaim.enabled = false;
                TaskManager.instance.FinishTaskById(5016);
            } else if (task.status == 1) {
                PureMVC.Patterns.Facade.Instance.SendNotification(UINotes.SHOW_ALERT, Basic.Managers.OTManager.Get("task_not_finish"));
            }
        }
       
    }
}
