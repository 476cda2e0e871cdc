/*
 * Shows a hero's skin card together with two rows of equipment icons, one for the current grade
 * step and one for the next. UpdateSkinPanelByID stores the hero that every click handler reads
 * and draws both parts. UpdateSkinView sorts the hero's skin templates into owned, buyable or
 * locked and fills LockHeroSkinList, which the buy button reads. Putting a skin on or taking it
 * off redraws the card, sends protocol 64062 and posts UPDATE_HERO_SKIN. Buying sends protocol
 * 64059, and the countdown is handed to a SkinChangeTimeLabe on the expiry label.
 */
using System.Collections.Generic;
using System.Linq;
using PureMVC.Patterns;
using UnityEngine;
using Basic.Managers;

public class SkinChangePanel : Panel
{
	Layout_SkinChangePanel _mLayout;
	HeroData _heroData;
    /// <summary>
    /// Skin templates whose hero_id matches the shown hero, rebuilt on every UpdateSkinView.
    /// </summary>
    public List<SkinCommodity> HeroSkinList;
    /// <summary>
    /// Skins not owned; when the hero owns none, this is the same list object as HeroSkinList. Its
    /// first entry is what the buy button prices.
    /// </summary>
    public List<SkinCommodity> LockHeroSkinList;
    /// <summary>
    /// Created on first need by UpdateSkinView and reused after that.
    /// </summary>
    SkinChangeTimeLabe skinChangeTimeLabe;
	Layout_SkinChangePanel _layout{
		get{
			if(_mLayout == null){
				_mLayout = GetComponent<Layout_SkinChangePanel>();
			}
			return _mLayout;
		}
	}

	public GameObject mainView
	{
		get { return _layout.mainView; }
	}

	public GameObject skinView
	{
		get { return _layout.skinView; }
	}

	public GameObject equipView
	{
		get { return _layout.equipView; }
	}

	public UILabel heroName
	{
		get { return _layout.heroName; }
	}

	public UISprite heroFrame
	{
		get { return _layout.heroFrame; }
	}

	public UISprite heroIcon
	{
		get { return _layout.heroIcon; }
	}

	public UIButton buyBtn
	{
		get { return _layout.buyBtn; }
	}

    public UILabel price
    {
        get { return _layout.price; }
    }
    public UISprite priveType
    {
        get { return _layout.priceType; }
    }
	public GameObject unLockSkin
	{
		get { return _layout.unLockSkin; }
	}

	public GameObject lockSkin
	{
		get { return _layout.LockSkin; }
	}

	public GameObject equipLists
	{
		get { return _layout.equipList1; }
	}

	public GameObject equipList2
	{
		get { return _layout.equipList2; }
	}

	public List<GameObject> equipItemList1
	{
		get { return _layout.equipItemList1; }
	}

	public List<GameObject> equipItemList2
	{
		get { return _layout.equipItemList2; }
	}

	public List<UISprite> equipFrameList1
	{
		get { return _layout.equipFrameList1; }
	}
    public List<UISprite> equipFrameList2
	{
		get { return _layout.equipFrameList2; }
	}

	public UILabel skinState
	{
		get { return _layout.skinState; }
	}

	public UILabel expireTime
	{
		get { return _layout.expireTime; }
	}
    public UILabel lockState
    {
        get { return _layout.lockState; }
    }
	public UILabel grade1
	{
		get { return _layout.grade1; }
	}
	public UILabel grade2
	{
		get { return _layout.grade2; }
	}

    void Awake()
    {
        // Each equipment button reports its index in its row to the forging panel.
        equipItemList1.ForEach((item) => { Pool.GetComponent<UIEventListener>(item.GetComponent<UIButton>()).onClick += OnClickEquip1; });
        equipItemList2.ForEach((item) => { Pool.GetComponent<UIEventListener>(item.GetComponent<UIButton>()).onClick += OnClickEquip2; });
		Pool.GetComponent<UIEventListener>(skinView.GetComponent<UIButton>()).onClick += OnClickChangeSkinBtn;
    }

    void OnClickEquip1(GameObject go)
    {
		Audio.PlayClip ("EquipItem");
		// The grade is read fresh from HeroManager rather than from the stored _heroData.
		int grade = HeroManager.instance.GetHeroByPetid(_heroData.tplID).dynamicData.grade;
		// Arguments: hero template id, slot index, false for the current-grade row, and true.
		object[] showArgs = new object[]{_heroData.tplID, equipItemList1.IndexOf(go), false, true};
		// Slot 0 of this row does nothing at grade 12.
		if(equipItemList1.IndexOf(go) == 0 && grade == 12)
		{
			return;
		}
		Facade.Instance.SendNotification("STRENGTHEN_SHOW_FORGING_PANEL", showArgs);
	}

    void OnClickEquip2(GameObject go)
    {
		Audio.PlayClip ("EquipItem");
		int grade = HeroManager.instance.GetHeroByPetid(_heroData.tplID).dynamicData.grade;
		// Same as OnClickEquip1, but the third argument is true for the next-grade row, and slot 0
		// is blocked at grade 11.
		object[] showArgs = new object[]{_heroData.tplID, equipItemList2.IndexOf(go), true, true};
		if(equipItemList2.IndexOf(go) == 0 && grade == 11)
		{
			return;
		}
		Facade.Instance.SendNotification("STRENGTHEN_SHOW_FORGING_PANEL", showArgs);
	}

    protected override void _Init()
    {
        base._Init();
		Pool.GetComponent<UIEventListener>(buyBtn).onClick += OnClickBuyBtn;
    }

	/// <summary>
	/// Needs a non-empty LockHeroSkinList from UpdateSkinView. With too few diamonds it shows the
	/// alert, resets the skin button and closes the panel; otherwise it requests the purchase of
	/// the first locked skin.
	/// </summary>
	void OnClickBuyBtn(GameObject go)
	{
        if (PlayerManager.me.playerDiamond < LockHeroSkinList[0].price)
        {
            Pool.GetUI<Alert>("GUI_Alert", true).ShowDiamondNotEnough(string.Empty);
            Facade.Instance.SendNotification("RESET_CHANGE_SKIN_BTN");
            Facade.Instance.SendNotification("HIDE_SKIN_CHANGE_PANEL");
            return;
        }
        ProtocolManager.Send(64059, new NetProtocol.BuyHeroSkinUP() { heroID = LockHeroSkinList[0].hero_id, skinID = LockHeroSkinList[0].skin_id });
	}
    protected override void _Dispose()
    {
        Pool.GetComponent<UIEventListener>(buyBtn).onClick -= OnClickBuyBtn;
    }

	/// <summary>
	/// Takes the skin off. The notification payload is the template id with "0" appended, so hero
	/// 1203 sends "12030", and the server gets skin id 0.
	/// </summary>
	public void ResetHeroSkin()
	{
		string resetNum = string.Empty;
		int skinId = 0;
		skinId = 0;
		resetNum = _heroData.tplID+"0";
		
		_heroData.dynamicData.UseSkin = 0;
		UpdateSkinView(_heroData);
		ProtocolManager.instance.SendMessage(64062, new NetProtocol.ChangeHeroSkinUP(){heroID = _heroData.tplID, skinID = skinId});

		Facade.Instance.SendNotification("UPDATE_HERO_SKIN",resetNum);
	}

	public void UpdateSkinPanelByID(int curHeroTplID)
	{
		_heroData = HeroManager.instance.GetHeroByPetid(curHeroTplID);
		UpdateSkinView(_heroData);
		UpdateEquipList(_heroData);
	}

	/// <summary>
	/// Row 1 uses each equip's baseEquipID at gradeIndex, and row 2 uses the entry after it. The
	/// equips are indexed by button position, so the hero needs at least as many equips as buttons.
	/// </summary>
	public void UpdateEquipList(HeroData heroData)
	{
		grade1.text = string.Empty;
		grade2.text = string.Empty;
		grade1.text = OTManager.Get ("grade"+heroData.dynamicData.grade);
		for(int i = 0; i< equipItemList1.Count; i++)
		{
			EquipTplItem equipTpl = HeroManager.instance.GetEquipTpl(heroData.equips[i].baseEquipID[heroData.dynamicData.gradeIndex]);
			UIUtil.SetButtonSpriteName(equipItemList1[i].GetComponent<UIButton>(), equipTpl.icon.ToString());
			equipFrameList1[i].color = ItemManager.instance.GetGradeColor(equipTpl.gradeColor);
		}

		// Index 11 has no next step, so the second row and its grade label stay hidden.
		if (heroData.dynamicData.gradeIndex == 11) {
			equipList2.SetActive(false);
		}else {
			equipList2.SetActive(true);
			grade2.text = OTManager.Get ("grade"+(heroData.dynamicData.grade+1));
			for(int i = 0; i< equipItemList2.Count; i++)
			{
				EquipTplItem equipTpl = HeroManager.instance.GetEquipTpl(heroData.equips[i].baseEquipID[heroData.dynamicData.gradeIndex+1]);
				UIUtil.SetButtonSpriteName(equipItemList2[i].GetComponent<UIButton>(), equipTpl.icon.ToString());
				equipFrameList2[i].color = ItemManager.instance.GetGradeColor(equipTpl.gradeColor);
			}
		}
	}

	/// <summary>
	/// Labels and lists are cleared first, so every call rebuilds from scratch. With no matching
	/// templates the whole card stays hidden.
	/// </summary>
	public void UpdateSkinView(HeroData heroData)
	{
		skinView.SetActive(false);
		skinState.text = string.Empty;
        lockState.text = string.Empty;
        LockHeroSkinList = new List<SkinCommodity>();
        HeroSkinList = new List<SkinCommodity>();

		SkinCommodity[] skinList = TPLManager.instance.skinTpleItems;
        foreach (SkinCommodity items in skinList)
        {
			if(items.hero_id == heroData.tplID)
            {
                HeroSkinList.Add(items);
            }
		}

        if (HeroSkinList.Count != 0)
        {
			HeroDynamicData hdd = heroData.dynamicData;
            // Owned branch: the countdown is configured from the first template's expiry rule and
            // the first owned skin's expire_time, and start switches its ticking on.
            if (hdd.HasSkins.Count() != 0)
            {
                if (skinChangeTimeLabe == null)
                {
                    skinChangeTimeLabe = Pool.GetComponent<SkinChangeTimeLabe>(expireTime.gameObject);
                    skinChangeTimeLabe.type = (ItemGoods.GoodsExpireType)HeroSkinList[0].expire_type;
                    skinChangeTimeLabe._expireTime = HeroSkinList[0].expire_time;
                    skinChangeTimeLabe.getTime = (int)hdd.HasSkins[0].expire_time;
                    skinChangeTimeLabe.start = true;
                }
                else
                {
                    skinChangeTimeLabe.type = (ItemGoods.GoodsExpireType)HeroSkinList[0].expire_type;
                    skinChangeTimeLabe._expireTime = HeroSkinList[0].expire_time;
                    skinChangeTimeLabe.getTime = (int)hdd.HasSkins[0].expire_time;
                    skinChangeTimeLabe.start = true;
                }
				heroName.text = OTManager.Get("cfg_hero_"+hdd.HasSkins[0].skinID.ToString()+"_name");
				heroIcon.spriteName = hdd.HasSkins[0].skinID.ToString ();
				// A template is added once for each owned skin whose id differs, so with one owned
				// skin it collects the templates that aren't owned.
				for(int i = 0; i< HeroSkinList.Count; i++) {
					for(int j = 0; j < hdd.HasSkins.Count(); j++)
					{
						if(HeroSkinList[i].skin_id != hdd.HasSkins[j].skinID)
						{
							LockHeroSkinList.Add(HeroSkinList[i]);
						}
					}
				}
                lockSkin.SetActive(false);
                unLockSkin.SetActive(true);
                // The collider is only enabled when the hero owns a skin, which keeps
                // OnClickChangeSkinBtn from reading an empty HasSkins.
                skinView.GetComponent<BoxCollider>().enabled = true;
				// A nonzero UseSkin means a skin is worn, so the card is full colour; otherwise it
				// is gray.
				if(hdd.UseSkin != 0)
				{
					heroIcon.color = UIUtil.BtnWrite;
					heroFrame.color = UIUtil.BtnWrite;
					skinState.text = OTManager.Get("is_Equip");
				}
				else
				{
					heroIcon.color = UIUtil.GrayColor;
					heroFrame.color = UIUtil.GrayColor;
					skinState.text = OTManager.Get("not_Equip");
				}
            }
            else
            {
                LockHeroSkinList = HeroSkinList;
                skinView.GetComponent<BoxCollider>().enabled = false;
                // A nonzero price shows the buy view; a price of 0 shows a gray card with the lock
                // text and no purchase.
                if (LockHeroSkinList[0].price != 0)
                {
                    heroName.text = OTManager.Get("cfg_hero_" + LockHeroSkinList[0].skin_id.ToString() + "_name");
                    heroIcon.spriteName = LockHeroSkinList[0].skin_id.ToString();
                    price.text = LockHeroSkinList[0].price.ToString();

                    heroIcon.color = UIUtil.BtnWrite;
                    heroFrame.color = UIUtil.BtnWrite;

                    lockSkin.SetActive(true);
                    unLockSkin.SetActive(false);
                    expireTime.text = string.Empty;
                }
                else
                {
                    heroName.text = OTManager.Get("cfg_hero_" + LockHeroSkinList[0].skin_id.ToString() + "_name");
                    heroIcon.spriteName = LockHeroSkinList[0].skin_id.ToString();
                    heroIcon.color = UIUtil.GrayColor;
                    heroFrame.color = UIUtil.GrayColor;
                    expireTime.text = string.Empty;
                    lockSkin.SetActive(false);
                    unLockSkin.SetActive(false);
                    lockState.text = OTManager.Get("skin_lock");
                }
            }
			skinView.SetActive(true);
		}
		else
		{
			skinView.SetActive(false);
		}
		// Asks the grid to lay out again, because skinView may have appeared or vanished.
		mainView.GetComponent<UIGrid>().repositionNow = true;
	}

	/// <summary>
	/// Toggles between wearing nothing and wearing the first owned skin. The card is redrawn before
	/// the server message and the notification go out.
	/// </summary>
	void OnClickChangeSkinBtn(GameObject go)
	{
		string changeSkin = string.Empty;
		int skinId = 0;
		if(_heroData.dynamicData.UseSkin != 0)
		{
			skinId = 0;
			changeSkin = _heroData.tplID+"0";
			_heroData.dynamicData.UseSkin = 0;
		}
		else
		{
			changeSkin = _heroData.dynamicData.HasSkins[0].skinID.ToString();
			_heroData.dynamicData.UseSkin = _heroData.dynamicData.HasSkins[0].skinID;
			skinId = _heroData.dynamicData.HasSkins[0].skinID;
		}

		UpdateSkinView(_heroData);
		ProtocolManager.instance.SendMessage(64062, new NetProtocol.ChangeHeroSkinUP(){heroID = _heroData.tplID, skinID = skinId});
		Facade.Instance.SendNotification("UPDATE_HERO_SKIN",changeSkin);
	}

    /// <summary>
    /// Remaining time in seconds is shown as whole days when over 86400. Otherwise it is hours,
    /// minutes and seconds: 3725 gives 1, 2 and 5. The FROM_CREATING type writes nothing here, and
    /// other types count from the creation time.
    /// </summary>
    void CalculateExpireTime(ItemGoods.GoodsExpireType type, int[] _expireTime, int getTime)
    {
        switch (type)
        {
            case ItemGoods.GoodsExpireType.EXPIRE_TYPE_FIX_DATE:
                int Time = TimeManager.instance.CaculateTime(_expireTime);

                if (TimeManager.instance.CaculateTime(_expireTime) > 0)
                {
                    if (Time > 24 * 60 * 60)
                    {
                        expireTime.text = OTManager.Get("expirTimeDay", (Time / (24 * 60 * 60)).ToString());
                    }
                    else
                    {
                        int H = Time / (24 * 60 * 60);
                        int h = (Time - H * 24 * 60 * 60) / (60 * 60);
                        int M = (Time / 60) % 60;
                        int S = Time % 60;
                        expireTime.text = OTManager.Get("gui_expirTimeHour", h.ToString(), M.ToString(), S.ToString());
                    }
                }
                break;
            case ItemGoods.GoodsExpireType.EXPIRE_TYPE_FROM_CREATING:
                break;
            default:
                int creatTime = TimeManager.instance.CaculateNowByCreatTime(_expireTime[0], getTime);
                if (TimeManager.instance.CaculateTime(_expireTime) > 0)
                {
                    if (creatTime > 24 * 60 * 60)
                    {
                        expireTime.text = OTManager.Get("expirTimeDay", (creatTime / (24 * 60 * 60)).ToString());
                    }
                    else
                    {
                        int H = creatTime / (24 * 60 * 60);
                        int h = (creatTime - H * 24 * 60 * 60) / (60 * 60);
                        int M = (creatTime / 60) % 60;
                        int S = creatTime % 60;
                        expireTime.text = OTManager.Get("gui_expirTimeHour", h.ToString(), M.ToString(), S.ToString());
                    }
                }
                break;

        }
    }
}
