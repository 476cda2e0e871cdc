/*
 * Shows the PVP fight-record window. _Init hooks the close button and sends
 * GET_PVP_RECORD_PANEL_INFO to ask for the data, and UpdatePVPFightRecordPanel then builds one
 * PVPFightRecordItem per record in the proxy's array.
 */
using UnityEngine;
using PureMVC.Patterns;
using PureMVC.Interfaces;
using NetProtocol;

public class PVPFightRecordPanel : Panel
{
	private Layout_PVPFightRecordPanel _mLayout;
	private Layout_PVPFightRecordPanel _layout
	{
		get
		{
			if (_mLayout == null)
			{
				_mLayout = this.GetComponent<Layout_PVPFightRecordPanel>();
			}
			return _mLayout;
		}
	}
	public PVPProxy proxy
	{
		get{ return Facade.Instance.RetrieveProxy (PVPProxy.NAME) as PVPProxy;}
	}
	public AsynPhalanx phalanx
	{
		get
		{
			return _layout.phalanx;
		}
	}
	public UIButton btnClose
	{
		get
		{
			return _layout.btnClose;
		}
	}

	protected override void _Init()
	{
		Log.Debug ("初始化PVPFightRecordPanel");
		Pool.GetComponent<UIEventListener>(btnClose).onClick += _OnBtnCloseClick;
		Facade.Instance.SendNotification ("GET_PVP_RECORD_PANEL_INFO");
	}
	protected override void  _Dispose ()
	{
		Pool.GetComponent<UIEventListener>(btnClose).onClick -= _OnBtnCloseClick;
	} 

	/// <summary>
	/// Must run after the proxy's get_Fight_RecordDown is filled, since its Length sizes the list.
	/// </summary>
	public void UpdatePVPFightRecordPanel()
	{
		
		int num = proxy.get_Fight_RecordDown.Length;
		phalanx.Build<PVPFightRecordItem, Get_Fight_RecordDown>(num, 1, proxy.get_Fight_RecordDown);
	}

	void _OnBtnCloseClick(GameObject go)
	{
		Audio.PlayClickClose ();
		// Closing goes through a notification rather than recycling the panel here.
		Facade.Instance.SendNotification ("HIDE_PVP_FIGHT_RECORD_PANEL");
	}
}
