/*
 * A page dot under the notices carousel. A click sends the update note with the dot's stored index
 * so the mediator centers that picture. onSelect and noSelect tween its scale to 1.5 or back to 1
 * over half a second.
 */
using UnityEngine;
using NetProtocol;

public class NoticePoint : MonoBehaviour {
    Layout_NoticePoint _mLayout;
    private int _index;
    Layout_NoticePoint _layout {
        get {
            if (_mLayout == null) {
                _mLayout = GetComponent<Layout_NoticePoint>();
            }
            return _mLayout;
        }
    }
    public GameObject img {
        get {
            return _layout.img;
        }
    }
    private AnouncementDown innerNoticesDown;

    // Use this for initialization
    void Awake () {
        // Added in Awake, so a click before SetNoticesItem sends index 0.
        Pool.GetComponent<UIEventListener>(gameObject).onClick += _OnClick;
    }

 

    void _OnClick(GameObject go) {
        PureMVC.Patterns.Facade.Instance.SendNotification(NoticesNotes.UPDATE_NOTICES, _index);
    }

    public void SetNoticesItem(AnouncementDown innerNoticesDown, int i) {
        this.innerNoticesDown = innerNoticesDown;
        _index = i;
    }

    public void onSelect() {
        iTweenExtensions.ScaleTo(gameObject, new Vector2(1.5f, 1.5f), 0.5f, 0f);
    }

    public void noSelect() {
        iTweenExtensions.ScaleTo(gameObject, new Vector2(1f, 1f), 0.5f, 0f);
    }
}
