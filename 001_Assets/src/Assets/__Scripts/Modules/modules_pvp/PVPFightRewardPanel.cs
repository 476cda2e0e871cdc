/*
 * Post-fight reward panel with OK, Replay and Close buttons, whose handlers are added in _Init and
 * removed in _Dispose. Replay recycles the panel's GameObject and sends a "DOTA_OPERATION"
 * notification of type "DOTA_REPLAY". OK and Close share _Exit, which recycles the GameObject the
 * same way and sends the notification with type "DOTA_EXIT". The other widget accessors only read
 * through to the cached Layout_PVPFightRewardPanel.
 */
using UnityEngine;
using PureMVC.Patterns;
using PureMVC.Interfaces;
using NetProtocol;
using Basic;

public class PVPFightRewardPanel : Panel
{
	private Layout_PVPFightRewardPanel _mLayout;
	private Layout_PVPFightRewardPanel _layout
	{
		get
		{
			if (_mLayout == null)
			{
				_mLayout = this.GetComponent<Layout_PVPFightRewardPanel>();
			}
			return _mLayout;
		}
	}

	public PVPProxy proxy
	{
		get{ return Facade.Instance.RetrieveProxy (PVPProxy.NAME) as PVPProxy;}
	}
	public UIButton btnOK
	{
		get
		{
			return _layout.btnOK;
		}
	}

	public UIButton btnReplay
	{
		get
		{
			return _layout.btnReplay;
		}
	}

	public UIImageButton btnClose
	{
		get
		{
			return _layout.btnClose;
		}
	}

	public UILabel txtGold
	{
		get
		{
			return _layout.txtGold;
		}
	}
	public UILabel txtRound
	{
		get
		{
			return _layout.txtRound;
		}
	}
	public AudioSource audio
	{
		get
		{
			return _layout.audio;
		}
	}

	protected override void _Init()
	{
		Pool.GetComponent<UIEventListener>(btnOK).onClick += _OnClickBtnOK;
		Pool.GetComponent<UIEventListener>(btnReplay).onClick += _OnClickBtnReplay;
		Pool.GetComponent<UIEventListener>(btnClose).onClick += _OnClickBtnClose;
	}
	protected override void  _Dispose ()
	{
		Pool.GetComponent<UIEventListener>(btnOK).onClick -= _OnClickBtnOK;
		Pool.GetComponent<UIEventListener>(btnReplay).onClick -= _OnClickBtnReplay;
		Pool.GetComponent<UIEventListener>(btnClose).onClick -= _OnClickBtnClose;
	} 

	/// <summary>
	/// The panel returns to the pool before the operation is sent, so the replay notification is
	/// handled after this panel is gone.
	/// </summary>
	void _OnClickBtnReplay(GameObject go)
	{
		Pool.Recycle (this.gameObject);
		Facade.Instance.SendNotification ("DOTA_OPERATION",null, "DOTA_REPLAY");		
	}

	void _OnClickBtnOK(GameObject go)
	{
		_Exit ();
	}

	void _playAudio(bool isWin)
	{
		if(isWin)
		{
			AudioClip ac = Resourcer.GetAudio ("FightVictory", 0);
		}
	}
	public void SetResult()
	{
	}

	void _OnClickBtnClose(GameObject go)
	{
		_Exit ();
	}

	/// <summary>
	/// Shared by OK and Close so both leave the fight the same way.
	/// </summary>
	void _Exit()
	{
		Pool.Recycle (this.gameObject);
		Facade.Instance.SendNotification ("DOTA_OPERATION",null, "DOTA_EXIT");		
	}
}
