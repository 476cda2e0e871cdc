/*
 * Runs the daily sign-in screens. It listens for nine sign-in notifications, creates each panel
 * from the pool on its SHOW note and closes it on the matching HIDE note. It keeps one reference
 * per panel, so a repeated SHOW note does not open a second copy. Opening the main sign-in panel
 * first hides every other non-alert panel, and closing it brings back exactly those panels, with
 * the Panel.justHide flag as the state that _HideAllPanel and _ShowAllPanel share.
 * UPDATE_SIGNIN_PANEL refreshes the open main panel in place.
 */
using System.Collections.Generic;
using PureMVC.Interfaces;
using PureMVC.Patterns;
using UnityEngine;
using Basic.Managers;
using NetProtocol;

public class SignMediator : Mediator
{

	public static string NAME = "SignMediator";

    /// <summary>
    /// Each field is null while its panel is closed. SHOW cases test it so they don't create a
    /// second instance, and HIDE cases clear it after ToClosePanel.
    /// </summary>
    private SignInPanel _signInPanel = null;
    private SignInRewardPanel _signInRewardPanel = null;
    private SignInRewardItemInfoPanel _signInRewardItemInfoPanel = null;
    private GetSignInRewardPanel _getSignInRewardPanel = null;
	
	public SignMediator() : base(NAME)
	{
	}

    public override void OnRegister()
	{
	}
	
	/// <summary>
	/// Only the main panel reference is cleared here; the other three keep whatever they hold.
	/// </summary>
	public override void OnRemove()
    {
        _signInPanel = null;
	}
	
	public override IList<string> ListNotificationInterests()
    {
        List<string>list=new List<string>();

		list.Add(SignInNote.SHOW_SIGNIN_PANEL);
		list.Add(SignInNote.HIDE_SIGNIN_PANEL);
        list.Add(SignInNote.UPDATE_SIGNIN_PANEL);
		list.Add(SignInNote.SHOW_SIGNINREWARD_PANEL);
		list.Add(SignInNote.HIDE_SIGNINREWARD_PANEL);
        list.Add(SignInNote.SHOW_SIGNIN_ITEM_INFO);
        list.Add(SignInNote.HIDE_SIGNIN_ITEM_INFO);
		list.Add(SignInNote.SHOW_GET_SIGNIN_REWARD_PANEL);
        list.Add(SignInNote.HIDE_GET_SIGNIN_REWARD_PANEL);

        return list;
    }
    /// <summary>
    /// Works in two passes: the first marks every non-Alert panel as justHide, the second
    /// deactivates them. Alerts stay visible, and the flag records which panels _ShowAllPanel must
    /// reactivate.
    /// </summary>
    public void _HideAllPanel()
    {
        Panel.allPanels.ForEach(delegate(Panel p)
        {
            if (!(p is Alert))
            {
                p.justHide = true;
            }
        });

        Panel.allPanels.ForEach(delegate(Panel p)
        {
            if (!(p is Alert) && p != null)
            {
                p.gameObject.SetActive(false);
            }
        });
    }

    /// <summary>
    /// Reactivates only the panels marked by _HideAllPanel, then clears the flag on every panel so
    /// the next hide starts from a clean record.
    /// </summary>
    public void _ShowAllPanel()
    {
        Panel.allPanels.ForEach(delegate(Panel p)
        {
            if ( p != null && p.justHide)
            {
                p.gameObject.SetActive(true);
            }
        });

        Panel.allPanels.ForEach(delegate(Panel p)
        {
            p.justHide = false;
        });
    }

	public override void HandleNotification(INotification notification)
    {
        switch (notification.Name)
        {
            case SignInNote.SHOW_SIGNIN_PANEL: 
                // Runs even when the sign-in panel is already open. Creation and the
                // UPDATE_SIGNINMONTH request happen only when no panel is held.
                _HideAllPanel();
                if (_signInPanel == null)
                {
                    _signInPanel = Pool.GetUI("GUI_SignInPanel").GetComponent<SignInPanel>();
                    this.SendNotification(TownNotes.UPDATE_SIGNINMONTH);
                }
                break;

            case SignInNote.HIDE_SIGNIN_PANEL: 
                if (_signInPanel != null)
                {
                    _signInPanel.ToClosePanel();
                    _signInPanel=null;
                }
                // Hidden panels are restored whether or not a sign-in panel was held.
                _ShowAllPanel();
                break;

            case SignInNote.UPDATE_SIGNIN_PANEL:
                if (_signInPanel != null)
                {
                    _signInPanel.UpdateSignInPanel();
                    _signInPanel.UpdateSignTimeCountText();
                }
                break;

            case SignInNote.SHOW_SIGNINREWARD_PANEL:
                if(_signInRewardPanel == null)
                {
                    _signInRewardPanel = Pool.GetUI("GUI_SignInRewardPanel").GetComponent<SignInRewardPanel>();
                }
                break;

            case SignInNote.HIDE_SIGNINREWARD_PANEL:
                if(_signInRewardPanel != null)
                {
                    _signInRewardPanel.ToClosePanel();
                    _signInRewardPanel = null;
                }
                break;

            case SignInNote.SHOW_SIGNIN_ITEM_INFO:
                // The body is the 1-based day number sent by SignInRewardItem. While an info panel
                // is already open, a new day is ignored until that panel is hidden.
                if (_signInRewardItemInfoPanel == null)
                {
                    _signInRewardItemInfoPanel = Pool.GetUI("GUI_SignInRewardItemInfoPanel").GetComponent<SignInRewardItemInfoPanel>();
                    _signInRewardItemInfoPanel.UpdateSignInRewardItemInfoPanel((int)notification.Body);
                }
                break;

            case SignInNote.HIDE_SIGNIN_ITEM_INFO:
                if (_signInRewardItemInfoPanel != null)
                {
                    _signInRewardItemInfoPanel.ToClosePanel();
                    _signInRewardItemInfoPanel = null;
                }
                break;


            case SignInNote.SHOW_GET_SIGNIN_REWARD_PANEL:
                // Content is filled only when the panel is created; a repeated SHOW while it is
                // open does not refresh it.
                if (_getSignInRewardPanel == null)
                {
                    _getSignInRewardPanel = Pool.GetUI("GUI_GetSignInRewardPanel").GetComponent<GetSignInRewardPanel>();
                    _getSignInRewardPanel.UpdateGetSignInRewardPanel();
                }
                break;

            case SignInNote.HIDE_GET_SIGNIN_REWARD_PANEL:
                if (_getSignInRewardPanel != null)
                {
                    _getSignInRewardPanel.ToClosePanel();
                    _getSignInRewardPanel = null;
                }
                break;
        }
	}
}
