/*
 * Shows a popup whose title and body text are both looked up through OTManager from keys that
 * UpdateDescPanel stores. The keys are read only in _Opened, so UpdateDescPanel has to be called
 * before the panel opens. The confirm button and the mask both close the panel by recycling its
 * object to the pool.
 */
using UnityEngine;

using PureMVC.Patterns;

using AD.Utils;
using Basic.Managers;

public class DescPanel : Panel {
	private UIButton _btnConfirm;
	private UILabel _txtContent;
	private UILabel _txtTitle;
	
	private string _titleKey;
	private string _contentKey;
	
	protected override void _PreStart(){
		isPopup = true;
		hasMask = true;
	}
	
	protected override void _Init(){
		_btnConfirm = UIUtil.GetChildByName<UIButton>(base.gameObject, "btnConfirm",true);
		_txtContent = UIUtil.GetChildByName<UILabel>(base.gameObject, "txtContent",true);
		_txtTitle = UIUtil.GetChildByName<UILabel>(base.gameObject, "txtTitle",true);
		
		Pool.GetComponent<UIEventListener>(_btnConfirm).onClick += _OnClickConfirm;
		
		if (Mask != null) {
			Pool.GetComponent<UIEventListener>(Mask).onClick += _OnClickMask;
		}
	}
	
	protected override void _Dispose(){
		Pool.GetComponent<UIEventListener>(_btnConfirm).onClick -= _OnClickConfirm;
		if (Mask != null) {
			Pool.GetComponent<UIEventListener>(Mask).onClick -= _OnClickMask;
		}
	}
	
	private void _OnClickMask(GameObject go) {
		Audio.PlayClickOk();
		_OnClickConfirm(base.gameObject);
	}
	
	private void _OnClickConfirm(GameObject go) {
		Pool.Recycle(base.gameObject);
	}
	
	/// <summary>
	/// This only stores the keys. The second argument is looked up like the title, so it is a key
	/// and not display text.
	/// </summary>
	public void UpdateDescPanel(string titleKey, string content)
	{
		_titleKey = titleKey;
		_contentKey = content;
	}
	
	protected override void _Opened(){
    	base._Opened();	
		_txtTitle.text = OTManager.Get(_titleKey);
		_txtContent.text = OTManager.Get(_contentKey);
	}
		
}
