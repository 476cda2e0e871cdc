/*
 * Fills one mercenary cell in an asynchronous phalanx list from a GuildMercenaryDown record, and
 * asks for that mercenary's details when the cell is tapped. Assigning data redraws the cell
 * through UpdateInfo. Awake caches the child widgets and the star row's starting position, and
 * UpdateInfo uses that position to recentre the stars.
 */
using UnityEngine;
using Basic.Managers;
using PureMVC.Patterns;
using PureMVC.Interfaces;
using NetProtocol;

public class GuildAllMercenaryItem : MonoBehaviour ,IAsynPhalanxItem<GuildMercenaryDown>{
	private UILabel _txtLevel;
	private UILabel _txtPlayerName;
	private UISprite _imgIcon;
	private UISprite _imgFrame;
	private Phalanx _phxStar;
	private GuildMercenaryDown _data;

	private GuildProxy _proxy {
		get {
			return Facade.Instance.RetrieveProxy(GuildProxy.NAME) as GuildProxy;
		}
	}
	
	private Vector3 _originalPosition;

	/// <summary>
	/// The cell is redrawn on every non-null assignment, including when the same object is assigned
	/// again.
	/// </summary>
	public GuildMercenaryDown data { 
		get {
			return _data;}
		set { 
			if (_data != value) {
				_data = value; 
			} 
			if (_data != null) {
				UpdateInfo(_data);
			}
		}
	}

	void Awake() {
		_txtLevel 				= UIUtil.GetChildByName<UILabel>(gameObject, "txtLevel",true);
		_txtPlayerName			= UIUtil.GetChildByName<UILabel>(gameObject, "txtPlayerName",true);
		_imgIcon 				= UIUtil.GetChildByName<UISprite>(gameObject, "imgIcon",true);
		_phxStar 				= UIUtil.GetChildByName<Phalanx>(gameObject, "phxStarLv",true);
		_imgFrame				= UIUtil.GetChildByName<UISprite>(gameObject, "imgHeroBg",true);
		// Kept so the star row is recentred from a fixed origin instead of drifting a little
		// further with each update.
		_originalPosition 		= _phxStar.transform.localPosition;
	}

	void OnEnable() {
		Pool.GetComponent<UIEventListener>(gameObject).onClick += _OnClickThis;
	}
	
	void OnDisable() {
		Pool.GetComponent<UIEventListener>(gameObject).onClick -= _OnClickThis;
	}

	public void UpdateInfo(GuildMercenaryDown data) {
		_data = data;
		HeroTplItem heroTplItem = HeroManager.instance.GetHeroTplItem(data.heroId);
		_txtLevel.text 			= _data.heroLv.ToString();
		_txtPlayerName.text		= _data.playerName;
		//换装偏移
		if (data.skinName != 0)
		{
			// A non-zero skin id replaces the hero template icon as the sprite name.
			_imgIcon.spriteName = data.skinName.ToString();
		}
		else
		{
			_imgIcon.spriteName		= heroTplItem.icon.ToString();
		}
		
		_phxStar.Reset(1, _data.heroStarLv, _data.heroStarLv);
		Vector3 pos = _phxStar.transform.localPosition;
		// Shifts the row left by half its width: with a spacing of 30 and 3 stars, x becomes the
		// original x minus 45.
		pos.x = _originalPosition.x - (_phxStar.spacing * _data.heroStarLv) / 2f;
		_phxStar.transform.localPosition = pos;
		// The grade colour is padded to two digits, so colour 3 gives the sprite bk_yingxiong_03.
		_imgFrame.spriteName = "bk_yingxiong_" + (HeroManager.instance.GetHeroGradeColor(_data.heroGrade)).ToString().PadLeft(2, '0');
	}

	void _OnClickThis(GameObject go) {
		Facade.Instance.SendNotification("GET_MERCENARY_DETAIL_INFO", new GuildMercenaryDetailInfoUp() {
			playerId	= _data.playerId,
			heroId		= _data.heroId					
		});
	}

	void OnDestroy( ){
		Pool.GetComponent<UIEventListener>(gameObject).onClick -= _OnClickThis;
	}

}
