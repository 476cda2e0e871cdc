/*
 * A clickable announcement tile. UpdateItem stores an entry and shows its picture, and a click on
 * the first child sends ACTION_CLICK with that entry for AnnouncementCmd to handle.
 */
using UnityEngine;

using PureMVC.Patterns;

public class AnnouncementIcon : MonoBehaviour {

	private Layout_AnnouncementIcon _mLayout;

	private Layout_AnnouncementIcon _layout {
		get {
			if (_mLayout == null) {
				_mLayout = GetComponent<Layout_AnnouncementIcon>();
			}
			return _mLayout;
		}
	}

	public UISprite icon {
		get { return _layout.icon; }
	}

	private AnnouncementTplItem _entity;

	// Use this for initialization
	void Awake () {
		// The handler sits on the first child, not on this object; OnDestroy removes it from the
		// same child.
		Pool.GetComponent<UIEventListener>(gameObject.transform.GetChild(0)).onClick += _OnClickBtnRead;
	}

	private void _OnClickBtnRead(GameObject go) {
        Log.Debug("点击");
        Facade.Instance.SendNotification(AnnouncementNotes.ACTION_CLICK, _entity);
    }

	public void UpdateItem(AnnouncementTplItem at){
		// Until this runs the stored entry is null, and a click sends a null body.
		_entity = at;
		icon.spriteName = _entity.pic_id;
	}

	private void OnDestroy() {
		_entity = null;
		Pool.GetComponent<UIEventListener>(gameObject.transform.GetChild(0)).onClick -= _OnClickBtnRead;
	}

}
