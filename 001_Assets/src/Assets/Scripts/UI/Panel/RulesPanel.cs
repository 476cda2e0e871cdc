/*
 * Popup that shows a title and a block of rules text. _PreStart marks it as a masked popup. _Init
 * finds the title, text list and close button by child name, then hooks the close button and the
 * mask if one is present; either of these closes the panel by recycling it to the pool.
 */
using UnityEngine;

public class RulesPanel : Panel {

	private UILabel _txtTitle;
	private UITextList _txtContent;
	private UIButton _btnClose;

	public RulesPanel(): base() {

	}

	protected override void _PreStart() {
        isPopup = true;
        hasMask = true;
    }

    protected override void _Init() {
        _InitReference();
        _InitListener();
    }

    public void UpdateContent(string title, string content) {
    	_txtTitle.text = title;
    	// Clearing first makes each call replace the text rather than add to it; the label
    	// references come from _Init, so this must run after it.
    	_txtContent.Clear();
    	_txtContent.Add(content);
    }

    private void _InitReference() {
    	_txtTitle = UIUtil.GetChildByName<UILabel>(gameObject, "txtTitle");
    	_txtContent = UIUtil.GetChildByName<UITextList>(gameObject, "txtContent");
    	_btnClose = UIUtil.GetChildByName<UIButton>(gameObject, "btnClose");
    }

    private void _InitListener() {
        Pool.GetComponent<UIEventListener>(_btnClose).onClick += _OnClickBtnClose;
        if (Mask != null) {
        	Pool.GetComponent<UIEventListener>(Mask).onClick += _OnClickMask;
        }
    }

    private void _OnClickBtnClose(GameObject go) {
        Pool.Recycle(gameObject);
    }

    protected override void _Dispose() {
    	Pool.GetComponent<UIEventListener>(_btnClose).onClick -= _OnClickBtnClose;
    	if (Mask != null) {
        	Pool.GetComponent<UIEventListener>(Mask).onClick -= _OnClickMask;
        }
    }

    private void _OnClickMask(GameObject go) {
    	// A mask click plays the OK sound before closing, while the close button closes without a
    	// sound.
    	Audio.PlayClickOk();
    	_OnClickBtnClose(gameObject);
    }
}
