/*
 * Shows a popup whose one sprite marks a top-three rank. Clicking the panel's own object closes
 * it. The click handler is attached in _Init and detached in _Dispose.
 */
using UnityEngine;

public class AllRankAlertTopThree : Panel {

	UISprite _imgSp;

	protected override void _Init()
	{
		this._InitReference();
	}

	private void _InitReference()
	{
		_imgSp = UIUtil.GetChildByName<UISprite>(gameObject, "imgSp");
		Pool.GetComponent<UIEventListener>(this.gameObject).onClick += this._OnClickBtnClose;
	}

	public void UpdateContent(int rank)
	{
		switch (rank) {
		case 1:
			_imgSp.spriteName = "pt_di1";
			break;
		case 2:
			_imgSp.spriteName = "pt_di2";
			break;
		case 3:
			_imgSp.spriteName = "pt_di3";
			break;
		// Ranks outside 1 to 3 leave the sprite set by the previous call.
		default:
			break;
		}
	}


	protected override void _Dispose()
	{
		Pool.GetComponent<UIEventListener>(this.gameObject).onClick -= this._OnClickBtnClose;
	}

	private void _OnClickBtnClose(GameObject go)
	{
		ToClosePanel ();
	}
}
