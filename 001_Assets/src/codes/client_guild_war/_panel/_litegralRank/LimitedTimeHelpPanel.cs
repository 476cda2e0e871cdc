/*
 * Shows a scrollable help text panel. _Init hooks the close button, loads the text by its key and
 * resets the scroll so the text starts at the top. Closing sends the notification that makes the
 * mediator recycle the panel.
 */
using UnityEngine;
using Basic.Managers;
using PureMVC.Patterns;


public class LimitedTimeHelpPanel : Panel 
{
	private Layout_LimitedTimeHelpPanel _mLayout;
	
	private Layout_LimitedTimeHelpPanel _layout 
	{
		get 
		{
			if (_mLayout == null) 
			{
				_mLayout = GetComponent<Layout_LimitedTimeHelpPanel>();
			}
			return _mLayout;
		}
	}
	
	private UIButton btnClose
	{
		get{return _layout.btnClose;}

	}

	private UIScrollView scrollView
	{
		get{return _layout.scrollView;}
	}

	private UILabel txtContent
	{
		get{return _layout.txtContent;}
	}

	protected override void _Init ()
	{
		Pool.GetComponent<UIEventListener>(btnClose).onClick += _OnClickClose;

		this.txtContent.text = OTManager.Get("gui_LTHP_rule");

		this.scrollView.ResetPosition();

	}
	
	protected override void _Dispose ()
	{
		// Removes the handler added in _Init, so a reused pooled panel does not stack a second
		// listener.
		Pool.GetComponent<UIEventListener>(btnClose).onClick -= _OnClickClose;

	}


	private void _OnClickClose(GameObject go)
	{
		Audio.PlayClickOk();
		Facade.Instance.SendNotification(LimitedTimeNotes.HIED_LIMITED_TIME_HELP_PANEL);
	}

}
