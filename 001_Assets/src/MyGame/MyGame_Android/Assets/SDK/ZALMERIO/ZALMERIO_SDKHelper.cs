/*
 * Helper that enables _useFacebookHelp and _useJPush. On the ZALMERIO_FOREIGN_DIRECT platform it
 * shows its own foreign login panel, and it uses the base login view everywhere else.
 */
using Basic;
using Basic.Managers;
using LitJson;
using UnityEngine;


public class ZALMERIO_SDKHelper : SDKParent
{

	protected override bool _useChartboost
	{
		get {
			return false;
		}
	}

	protected override bool _useFacebookHelp
	{
		get {
			return true;
		}
	}

	protected override bool _useJPush
	{
		get {
			return true;
		}
	}

	public override void ShowLoginView()
	{
        if (GameConfig.PLATFORM == SDKPlatform.ZALMERIO_FOREIGN_DIRECT)
        {
            LoginForeignPanel loginForeignPanel = Pool.GetUI<LoginForeignPanel>("GUI_LoginPanelForeign", true);
            // Success is raised through _OnMessage only when the panel closes.
            loginForeignPanel.RegistOnClose(() => {
                Debug.Log(" login_foreign is closing ....");
                _OnMessage(MSG_LOGIN_SUCCESS);
            });
        } else
        {
            base.ShowLoginView();
        }
    }
	
}
