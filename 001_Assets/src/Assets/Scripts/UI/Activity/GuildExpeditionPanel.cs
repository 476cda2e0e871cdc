/*
 * Lists the prediction chapters as GuildExpeditionItem cards in an AsynPhalanx, with
 * UICenterOnChild snapping one card to the center. Left and right buttons step the centered card.
 * Its index is kept between 1 and count - 2, so with 5 cards only indices 1 to 3 are centered. The
 * list is rebuilt on init and on the BOOK_GUILD_EXPEDITION_UPDATE event. Init pushes a town UI
 * state and the close button pops it.
 */
using UnityEngine;
using Config;


public class GuildExpeditionPanel : Panel
{

	
	private UIButton _btnHelp;
	private UIButton _btnClose;
	private UIButton _btnLeft;
	private UIButton _btnRight;
	
	private AsynPhalanx _asynPhalanx;
	private UICenterOnChild _uiCenterOnChild;
	
	/// <summary>
	/// Index of the card to center. It starts at 1 because index 0 is never centered.
	/// </summary>
	private int _centerIndex = 1;

	private Config.BookChapters _bookChapters;

	private int _prophesyCount;

	/// <summary>
	/// Last card index, kept at 0 when there are no chapters so the clamps below have a base.
	/// </summary>
	private int _prophesyLastIndex {
		get {
			return Mathf.Max (0, _prophesyCount - 1);
		}
	}
	
	protected override void _PreStart ()
	{
		isPopup = false;
		hasMask = true;
	}

	protected override void _Init ()
	{
		_btnHelp = UIUtil.GetChildByName<UIButton> (gameObject, "btnHelp", true);
		_btnClose = UIUtil.GetChildByName<UIButton> (gameObject, "btnClose", true);
		_btnLeft = UIUtil.GetChildByName<UIButton> (gameObject, "btnLeft", true);
		_btnRight = UIUtil.GetChildByName<UIButton> (gameObject, "btnRight", true);
		
		_asynPhalanx = UIUtil.GetChildByName<AsynPhalanx> (gameObject, "phxContent", true);
		_uiCenterOnChild = _asynPhalanx.GetComponent<UICenterOnChild> ();
		
		_uiCenterOnChild.onMoveFinished += onMoveFinished;
		Pool.GetComponent<UIEventListener> (_btnHelp).onClick += _OnClickBtnHelp;
		Pool.GetComponent<UIEventListener> (_btnClose).onClick += _OnClickBtnClose;
		Pool.GetComponent<UIEventListener> (_btnLeft).onClick += _OnClickBtnLeft;
		Pool.GetComponent<UIEventListener> (_btnRight).onClick += _OnClickBtnRight;
		Basic.Managers.EventManager.AddListener (BookManager.instance, "BOOK_GUILD_EXPEDITION_UPDATE", _UpdateGuildExpeditionPanel);
		_btnLeft.gameObject.SetActive (false);
		_centerIndex = 1;
		UIUtil.GetChildByName<UIScrollView> (gameObject, "DragPanel").ResetPosition ();
		// Paired with the POP_TOWNUI_STATE sent when the panel is closed.
		PureMVC.Patterns.Facade.Instance.SendNotification ("PUSH_TOWNUI_STATE", TownUIBase.State.Bar_Menu_DisableTask);
		UpdateGuildExpeditionPanel ();
	}
	
	private void onMoveFinished ()
	{	
		// FindIndex returns -1 when nothing is centered, and the lower clamp below then moves the
		// view to card 1.
		_centerIndex = _asynPhalanx.items.FindIndex (item => item == _uiCenterOnChild.centeredObject);
		if (_centerIndex < 1) {
			_centerIndex = 1;
			_uiCenterOnChild.CenterOn (_asynPhalanx.items [_centerIndex].transform);
		}
		// Upper clamp: with 5 cards _prophesyLastIndex is 4, so centering stops at index 3 and the
		// view snaps back there.
		if (_centerIndex > _prophesyLastIndex - 1) {
			_centerIndex = _prophesyLastIndex - 1;
			_uiCenterOnChild.CenterOn (_asynPhalanx.items [_centerIndex].transform);
		}
		// The left button hides at the first allowed index and the right button at the last one.
		// Both show in between.
		if (_centerIndex == 1) {
			_btnLeft.gameObject.SetActive (false);
			_btnRight.gameObject.SetActive (true);
		} else if (_centerIndex == _prophesyLastIndex - 1) {
			_btnLeft.gameObject.SetActive (true);
			_btnRight.gameObject.SetActive (false);
		} else if (_centerIndex < _prophesyLastIndex - 1 && _centerIndex > 1) {
			_btnLeft.gameObject.SetActive (true);
			_btnRight.gameObject.SetActive (true);
		}
	}
	
	private void _OnClickBtnLeft (GameObject go)
	{
		// Steps from the card centered now rather than from the stored index. The buttons are
		// toggled before the result is clamped to 1.
		_centerIndex = _asynPhalanx.items.FindIndex (item => item == _uiCenterOnChild.centeredObject);
		
		_centerIndex--;
		_btnLeft.gameObject.SetActive (true);
		if (_centerIndex == 1) {
			_btnLeft.gameObject.SetActive (false);
		} else if (_centerIndex < _prophesyLastIndex - 1) {
			_btnRight.gameObject.SetActive (true);
		}
		
		if (_centerIndex < 1) {
			_centerIndex = 1;
		}
		_uiCenterOnChild.CenterOn (_asynPhalanx.items [_centerIndex].transform);
	}
	
	private void _OnClickBtnRight (GameObject go)
	{
		// Steps from the card centered now. The buttons are toggled before the index is clamped to
		// _prophesyLastIndex - 1.
		_centerIndex = _asynPhalanx.items.FindIndex (item => item == _uiCenterOnChild.centeredObject);
		_centerIndex++; 
		_btnRight.gameObject.SetActive (true);
		if (_centerIndex == _prophesyLastIndex - 1) {
			_btnRight.gameObject.SetActive (false);
		} else if (_centerIndex > 1) {
			_btnLeft.gameObject.SetActive (true);
		}
		if (_centerIndex > _prophesyLastIndex - 1) {
			_centerIndex = _prophesyLastIndex - 1;
		}
		_uiCenterOnChild.CenterOn (_asynPhalanx.items [_centerIndex].transform);
	}

	protected override void _Dispose ()
	{
		_uiCenterOnChild.onMoveFinished -= onMoveFinished;
		Pool.GetComponent<UIEventListener> (_btnHelp).onClick -= _OnClickBtnHelp;
		Pool.GetComponent<UIEventListener> (_btnClose).onClick -= _OnClickBtnClose;
		Pool.GetComponent<UIEventListener> (_btnLeft).onClick -= _OnClickBtnLeft;
		Pool.GetComponent<UIEventListener> (_btnRight).onClick -= _OnClickBtnRight;
		Basic.Managers.EventManager.RemoveListener (BookManager.instance, "BOOK_GUILD_EXPEDITION_UPDATE", _UpdateGuildExpeditionPanel);
	}

	private void _OnClickBtnHelp (GameObject go)
	{
		var rulesPanel = Pool.GetUI<RulesPanel> ("GUI_RulesPanel");
        rulesPanel.UpdateContent(Basic.Managers.OTManager.Get("prophesy_rule_title"), Basic.Managers.OTManager.Get("prophesy_rule_content"));
	}

	private void _OnClickBtnClose (GameObject go)
	{
        PureMVC.Patterns.Facade.Instance.SendNotification("HIDE_GUILD_EXPEDITION");
		PureMVC.Patterns.Facade.Instance.SendNotification ("POP_TOWNUI_STATE", TownUIBase.State.Bar_Menu_DisableTask);
	}
	
	private void _UpdateGuildExpeditionPanel (params object[] args)
	{
		UpdateGuildExpeditionPanel ();
	}
	
	public void UpdateGuildExpeditionPanel ()
	{
		// Uses the first chapter set whose type is DotaType.Prediction. Each chapter becomes one
		// Data entry that carries its index.
		_bookChapters = BookManager.instance.chapters.Find (c => c.type == DotaType.Prediction);
		_prophesyCount = _bookChapters.chapters.Count;
		GuildExpeditionItem.Data[] datas = new GuildExpeditionItem.Data[_prophesyCount];
		for (int i = 0; i < _prophesyCount; i++) {
			datas [i] = new GuildExpeditionItem.Data ();
			datas [i].chapter = _bookChapters.chapters [i];
			datas [i].chapters = _bookChapters;
			datas [i].index = i;
		}
		// Builds one row with one column per chapter.
		_asynPhalanx.Build<GuildExpeditionItem, GuildExpeditionItem.Data> (1, _prophesyCount, datas);
		// Re-centers on the saved index only when that card exists and is not already centered.
		if (_asynPhalanx.items.Count > _centerIndex && _asynPhalanx.items [_centerIndex] != _uiCenterOnChild.centeredObject) {
			_uiCenterOnChild.CenterOn (_asynPhalanx.items [_centerIndex].transform);
		}
	}
}
