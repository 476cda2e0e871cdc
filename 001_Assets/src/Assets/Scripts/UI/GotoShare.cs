/*
 * Holds three buttons from a layout component that is looked up once and cached. btnRead is the
 * only button given a click handler here; the handler is added in Start and removed in OnDestroy.
 */
using UnityEngine;

public class GotoShare : MonoBehaviour {
    private Layout_GotoShare _mLayout;

	private Layout_GotoShare _layout {
		get {
			if (_mLayout == null) {
				_mLayout = GetComponent<Layout_GotoShare>();
			}
			return _mLayout;
		}
	}

	public UIButton btnRead {
		get { return _layout.btnRead; }
	}

	public UIButton btnAuthorization {
		get { return _layout.btnAuthorization; }
	}

	public UIButton btnInformation {
		get { return _layout.btnInformation; }
	}

	// Use this for initialization
	void Start () {
        Pool.GetComponent<UIEventListener>(btnRead).onClick += _OnCclikBtnRead;
    }

    private void _OnCclikBtnRead(GameObject go){
    }

    private void OnDestroy() {
        Pool.GetComponent<UIEventListener>(btnRead).onClick -= _OnCclikBtnRead;
  
    }
}
