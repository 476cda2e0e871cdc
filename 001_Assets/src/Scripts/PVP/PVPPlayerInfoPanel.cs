/*
 * Popup showing another player's PVP details. UpdatePlayerInfoPanel fills the summary labels from
 * a Player_list, and UpdatePlayerPetInfo fills the hero row from the proxy's playerPet_List.
 * Clicking the mask sends the notification that hides the popup.
 */
using UnityEngine;

using PureMVC.Interfaces;
using PureMVC.Patterns;
using NetProtocol;

public class PVPPlayerInfoPanel : Panel
{
	Layout_PVPPlayerInfoPanel _mLayout;
	Layout_PVPPlayerInfoPanel _layout
	{
		get
		{
			if(_mLayout == null)
			{
				_mLayout = GetComponent<Layout_PVPPlayerInfoPanel>();
			}
			return _mLayout;
		}
	}
	public PVPProxy proxy { get { return Facade.Instance.RetrieveProxy(PVPProxy.NAME) as PVPProxy; } }

	public UISprite pngPlayerIcon { get{return _layout.pngPlayerIcon;} }
	public UIAtlas uiAtlas { get{return _layout.uiAtlas;} }
	public UILabel txtPVPRank { get{return _layout.txtPVPRank;} }
	public UILabel txtAllHeroPower { get{return _layout.txtAllHeroPower;} }
	public UILabel txtName { get{return _layout.txtName;} }
	public UILabel txtLevel { get{return _layout.txtLevel;} }
	public UILabel txtWinCount { get{return _layout.txtWinCount;} }
	
	public Phalanx phalanx { get{return _layout.phalanx;} }

	protected override void _Init()
	{
		Pool.GetComponent<UIEventListener>(Mask).onClick += _OnMaskClick;
	}

	protected override void _Dispose()
	{
		// The listener is removed only if Mask still exists.
		if(Mask != null)
		{
			Pool.GetComponent<UIEventListener>(Mask).onClick -= _OnMaskClick;
		}
	}

	private void _OnMaskClick(GameObject go)
	{
		Facade.Instance.SendNotification(PVPNote.HIDE_PVP_PLAYERINFO_PANEL);
	}

	private void _OnClickBtnClose(GameObject go)
	{
		Facade.Instance.SendNotification(PVPNote.HIDE_PVP_PLAYERINFO_PANEL);
	}

	public void UpdatePlayerInfoPanel(Player_list rank_player_list)
	{
		txtPVPRank.text = rank_player_list.rank.ToString();
		txtAllHeroPower.text = rank_player_list.power.ToString();
		txtName.text = rank_player_list.nickname;
		txtLevel.text = rank_player_list.player_level.ToString();
		// The icon id goes through UIUtil.SetPlayerIconSprite as a string, whereas the list items
		// assign spriteName directly.
		UIUtil.SetPlayerIconSprite(pngPlayerIcon,rank_player_list.playerIcon.ToString());
		txtWinCount.text = rank_player_list.win_count.ToString();
	}

	/// <summary>
	/// The hero row is resized to the length of playerPet_List, so an empty list leaves no items.
	/// Each HeroPhoto takes level, star and grade from its entry, and its icon from the hero found
	/// by cfg_pet_id.
	/// </summary>
	public void UpdatePlayerPetInfo()
	{
		int i = proxy.playerPet_List.Length;
		phalanx.Reset(1, i , i);
		for(int j = 0; j < i ; j++)
		{
			Pool.GetComponent<HeroPhoto>(phalanx.items[j]).UpdateContent(proxy.playerPet_List[j].hero_level , proxy.playerPet_List[j].star , proxy.playerPet_List[j].grade, HeroManager.instance.GetAllHeroByPetid(proxy.playerPet_List[j].cfg_pet_id).icon , false, false, 0);
		}

	}
}
