/*
 * Fills one row of the PVP fight-record list from a Get_Fight_RecordDown: result sprite and
 * coloured label, player icon and frame, name, level, rank change and a relative fight time.
 * Widgets are reached through a Layout_PVPFightRecordItem fetched on first use and cached. Awake
 * caches two more children and the win/fail colours and hooks both buttons, and OnDestroy unhooks
 * them. Each update stores the record id and the record's position in the proxy's record array so
 * the click handlers can request the fight or pass it to the share panel.
 */
using UnityEngine;
using NetProtocol;
using System;
using PureMVC.Interfaces;
using PureMVC.Patterns;
using Basic;
using Basic.Managers;


public class PVPFightRecordItem : MonoBehaviour, IAsynPhalanxItem<Get_Fight_RecordDown>
{
	
	private const int SECONDOFDAY = 24*60*60;			//一天的秒数
	private const int SECONDOFHOUR = 60*60;				//一小时的秒数
	private const int SECONDOFMINUTE = 60;				//一分钟的秒数
	private Layout_PVPFightRecordItem _mLayout;
	private Layout_PVPFightRecordItem _layout
	{
		get
		{
			if (_mLayout == null)
			{
				_mLayout = this.GetComponent<Layout_PVPFightRecordItem>();
			}
			return _mLayout;
		}
	}

	private UISprite _imgFrame;
	private GUI_REFERENCES _uiRef;
	private UILabel _txtResult;
	private Color _winColor;
	private Color _failColor;
	private long _fightRecordId;
	public PVPProxy proxy
	{
		get
		{
			return Facade.Instance.RetrieveProxy(PVPProxy.NAME) as PVPProxy;
		}
	}

	//胜负
	public UISprite pngFightResult	
	{
		get
		{
			return _layout.pngFightResult;
		}
	}
	//角色图
	public UISprite pngPlayerIcon	
	{
		get
		{
			return _layout.pngPlayerIcon;
		}
	}

	//角色名
	public UILabel txtPlayerName	
	{
		get
		{
			return _layout.txtPlayerName;
		}
	}
	//角色等级
	public UILabel txtPlayerlevel	
	{
		get
		{
			return _layout.txtPlayerlevel;
		}
	}
	//时间
	public UILabel txtPlayerFightTime  
	{
		get
		{
			return _layout.txtPlayerFightTime;
		}
	}

	//排名变化
	public UILabel txtPlayerRankChange
	{
		get
		{
			return _layout.txtPlayerRankChange;
		}
	}

	//排名变化
	public UISprite pngPlayerRankChange
	{
		get
		{
			return _layout.pngPlayerRankChange;
		}
	}

	public UIButton btnSelectRecord
	{
		get
		{
			return _layout.btnSelectRecord;
		}
	}

	public UIButton btnShare
	{
		get
		{
			return _layout.btnShare;
		}
	}

	/// <summary>
	/// Backing field for data; it stays null until data is first assigned.
	/// </summary>
	private Get_Fight_RecordDown _data; 
	public Get_Fight_RecordDown data
	{
		get{ return _data; }
		// Assigning the same record again still re-renders the row; assigning null keeps the
		// previous display.
		set{
			if (value != _data) {
				_data = value;
			}
			if (_data != null) {
				UpdatePVPFightRecordItem (_data);
			}
		}
	}
	
	void Awake()
	{
		_imgFrame = UIUtil.GetChildByName<UISprite> (this.gameObject,"PlayerIcon_Frame",true);
		_txtResult = UIUtil.GetChildByName<UILabel> (this.gameObject,"txtResult",true);
		_uiRef = this.GetComponent<GUI_REFERENCES> ();
		// GUI_REFERENCES must be on the same GameObject, and its "WIN"/"FAIL" colours are read
		// once here for UpdatePVPFightRecordItem to use.
		_winColor = _uiRef.GetColorByKey ("WIN");
		_failColor = _uiRef.GetColorByKey ("FAIL");
		Pool.GetComponent<UIEventListener>(btnSelectRecord).onClick += _OnClickFightRecord;
		Pool.GetComponent<UIEventListener>(btnShare).onClick += _OnClickShare;

	}
	/// <summary>
	/// Position of this row's record in proxy.get_Fight_RecordDown, set on each update;
	/// Array.FindIndex gives -1 when no entry has the same fightRecordId.
	/// </summary>
	private int _index;
	void OnDestroy()
	{
		Pool.GetComponent<UIEventListener>(btnSelectRecord).onClick -= _OnClickFightRecord;
		Pool.GetComponent<UIEventListener>(btnShare).onClick -= _OnClickShare;
	}

	void _OnClickShare(GameObject go){
		Audio.PlayClickOk ();
		// Hands the record id to the world/guild share panel, then records the row index in the
		// proxy.
		Pool.GetUI ("GUI_SeletcWorldOrGuildPanel").GetComponent<WorldOrGuildPanel> ().GetFightId (_fightRecordId);
		proxy.index = _index;
	}
	 
	void _OnClickFightRecord(GameObject go) {
		Audio.PlayClickOk ();
		// The record id travels as the notification body so the handler knows which fight to
		// request.
		Facade.Instance.SendNotification ("REQUEST_PVP_RECORD", _fightRecordId);
	}

	public void UpdatePVPFightRecordItem(Get_Fight_RecordDown down)
	{
		_fightRecordId = down.fightRecordId;
		pngFightResult.spriteName = down.win_or_lose == 1 ? "pt_shengli" : "pt_shibai";
		_txtResult.text = down.win_or_lose == 1 ? OTManager.Get ("dota_fight_victory") : OTManager.Get ("dota_fight_fail");
		_txtResult.color = down.win_or_lose == 1 ? _winColor : _failColor;
		pngPlayerIcon.spriteName = down.player_icon.ToString();
		_imgFrame.spriteName = ItemManager.instance.GetIconFromId(down.player_frame);
		txtPlayerName.text = down.player_name;
		txtPlayerlevel.text = down.player_level.ToString();
		// Array.FindIndex throws if the proxy array is null, so the proxy must hold the records
		// before rows are filled.
		_index = Array.FindIndex(proxy.get_Fight_RecordDown,item => item.fightRecordId == down.fightRecordId);
		// A zero change hides both the number and the arrow; otherwise the arrow follows the
		// result: up for a win, down for a loss.
		if(down.rank_change == 0)
		{
			txtPlayerRankChange.gameObject.SetActive(false);
			pngPlayerRankChange.gameObject.SetActive(false);
		}
		else
		{
			txtPlayerRankChange.gameObject.SetActive(true);
			txtPlayerRankChange.text = down.rank_change.ToString();
			pngPlayerRankChange.gameObject.SetActive(true);
			pngPlayerRankChange.spriteName = down.win_or_lose == 1 ? "pt_jiantou_UP" : "pt_jiantou_DOWN"; 
		}
		int interval = (int)TimeManager.instance.GetTimeInterval(down.fight_time);
		// Negative intervals are clamped to 0 and so show the under-a-minute text.
		interval = interval >= 0 ? interval : 0;
		// Picks the largest whole unit: e.g. 3700 s gives 61 minutes and 1 hour but 0 days, so
		// "PVP_pvp_time3" is shown with "1".
		if(interval/SECONDOFMINUTE <= 0)
		{
			txtPlayerFightTime.text = Basic.Managers.OTManager.Get("pvp_time1");
		}
		else if(interval/SECONDOFHOUR <= 0)
		{
			txtPlayerFightTime.text = Basic.Managers.OTManager.Get("PVP_pvp_time2",(interval/SECONDOFMINUTE).ToString());
		}
		else if(interval/SECONDOFDAY <= 0)
		{
			txtPlayerFightTime.text = Basic.Managers.OTManager.Get("PVP_pvp_time3",(interval/SECONDOFHOUR).ToString());
		}
		else
		{
			txtPlayerFightTime.text = Basic.Managers.OTManager.Get("PVP_pvp_time4",(interval/SECONDOFDAY).ToString());
		}
	}
}
