/*
 * Drives one row of a hero's skill list. UpdateItem or UpdateItemMercenary stores the skill, hero
 * and slot, then redraws the name, icon, level, bonus and upgrade cost. Pressing the row shows a
 * description tooltip. The add button checks hero level, coins and skill points, then upgrades
 * either through HeroProxy.UpdateSkill or by changing the local data and pushing it. The handlers
 * read the stored hero, skill and slot, so an UpdateItem call must come before any click.
 */
using System;
using System.Collections;
using PureMVC.Patterns;
using UnityEngine;
using Basic.Managers;
using System.Collections.Generic;

public class SkillInfo : MonoBehaviour
{
	/// <summary>
	/// Sprite names given to the add button when it is enabled; a failed coin or point check puts
	/// them back.
	/// </summary>
	public const string SKILL_ENABLE = "an_jia_1";
	public const string SKILL_PRESS  = "an_jia_2";

	public const string SKILL_UNABLE = "";

	Layout_SkillInfo _mLayout;
	private int _skillPos;
	/// <summary>
	/// While true, _OnClickBtnAdd upgrades through _LocalCalculateUpdateSkill; when false it asks
	/// the proxy to do it.
	/// </summary>
	private bool isLocalCalculateSkill = true;
	private HeroData hddata;
	private SkillData _data;
	/// <summary>
	/// Whether the skill is unlocked. It picks the full or dimmed display and decides whether the
	/// tooltip adds detailDesc.
	/// </summary>
	private bool isGet;
	/// <summary>
	/// Local position captured in UpdateItem; the tooltip and the damage popup are placed relative
	/// to it.
	/// </summary>
	private Vector3 pos;
    /// <summary>
    /// Debounce flag set by each add click and cleared 0.05 s later by _SetAddSkillDealingFalse.
    /// </summary>
    private bool isAddSkillDealing = false;

	private Layout_SkillInfo _layout
	{
		get
		{
			if(_mLayout == null)
			{
				_mLayout = this.GetComponent<Layout_SkillInfo>();
			}
			return _mLayout;
		}
	}

	public UILabel name
	{
		get
		{
			return _layout.name;
		}
	}

	public UISprite imgItem
	{
		get
		{
			return _layout.imgItem;
		}
	}

	public UIButton add
	{
		get 
		{ 
			return _layout.add;
		}
	}

	public UILabel txtGold
	{
		get
		{
			return _layout.txtGold;
		}
	}

	public UILabel skilllevel
	{
		get
		{
			return _layout.skilllevel;
		}
	}
	public UISprite imgGold
    {
        get
        {
            return _layout.imgGold;
        }
    }
    public UISprite bgbtn
    {
        get
        {
            return _layout.bgbtn;
        }
    }
	public Transform parent
	{
		get
		{
			return _layout.parent;
		}
	}
	
	private void Awake()
	{
		
		// Both handlers are removed again in OnDestroy.
		Pool.GetComponent<UIEventListener>(add).onClick += _OnClickBtnAdd;
		Pool.GetComponent<UIEventListener>(gameObject).onPress += _OnClickBtnOpress;
	}
	
	/// <summary>
	/// Shows the same tooltip, 122 right and 27 up from the row, on both press and release. Only
	/// the second argument changes: 0 on press and 0.5 on release. Unlocked skills append
	/// detailDesc inside an NGUI color tag.
	/// </summary>
	void _OnClickBtnOpress(GameObject go,bool state)
	{
		
		if(state == true)
		{
			if(isGet == true)
			{
				ShowControl.Show(_data.desc+"\n[ffa82b]"+_data.detailDesc+"[-]",0, false, new Vector3(pos.x+122,pos.y+27,0), 1f);
			}
			else
			{
				ShowControl.Show(_data.desc,0, false, new Vector3(pos.x+122,pos.y+27,0), 1f);
			}
		}
		else
		{
			if(isGet == true)
			{
				ShowControl.Show(_data.desc+"\n[ffa82b]"+_data.detailDesc+"[-]",0.5f, false, new Vector3(pos.x+122,pos.y+27,0), 1f);
			}
			else
			{
				ShowControl.Show(_data.desc,0.5f, false, new Vector3(pos.x+122,pos.y+27,0), 1f);
			}
		}
	}

	void _OnBtn(params object[] args)
    {
        add.GetComponentInChildren<UISprite>().color = Color.white;
    }

    /// <summary>
    /// Clicks that arrive within 0.05 s of the previous one return at once.
    /// </summary>
    IEnumerator _SetAddSkillDealingFalse()
    {
        yield return new WaitForSeconds(0.05f);
        isAddSkillDealing = false;
    }

    public void OnClickBtnAdd()
    {
        _OnClickBtnAdd(add.gameObject);
    }

	/// <summary>
	/// The level check, the coin check and the point check run in that order, and the first one
	/// that fails stops the click. Each failure first sends the pending pushed skills through
	/// UploadPushSkills. A coin or point failure sets the button back to white with its enabled
	/// sprites, while a level failure leaves it gray.
	/// </summary>
	void _OnClickBtnAdd(GameObject go)
	{
        if (isAddSkillDealing)
        {
            return;       
        }
        UIUtil.SetButtonColor(add, Color.gray);
        isAddSkillDealing = true;
        StartCoroutine(_SetAddSkillDealingFalse());
		if (!_CanLvup ())
		{
            proxy.UploadPushSkills();
            
            Hint.Show(OTManager.Get("Hero_hero_level_no_enough"));
			return;
		}

		if (_CalcSkillUpLvCoin(_skillPos) > PlayerManager.me.playerCoin)
		{
            proxy.UploadPushSkills();
            txtGold.color = Color.red;
			Pool.GetUI<Alert>("GUI_Alert").ShowMoneyNotEnough(string.Empty);
            UIUtil.SetButtonColor(add, Color.white);
			add.normalSprite = SKILL_ENABLE;
			add.pressedSprite = SKILL_PRESS;
			return;
		}
		// Skill points are kept on the parent SkillItemPanel; when none are left, the skill buy
		// panel is requested instead.
		if (parent.GetComponent<SkillItemPanel>().point <= 0)
		{
            proxy.UploadPushSkills();
            UIUtil.SetButtonColor(add, Color.white);
            add.normalSprite = SKILL_ENABLE;
			add.pressedSprite = SKILL_PRESS;
			Facade.Instance.SendNotification("SHOW_BUY_SKILL_PANEL");
			return;
		}

        if (isLocalCalculateSkill == false) {
            proxy.UpdateSkill (_skillPos);
        } else {
            _LocalCalculateUpdateSkill (_skillPos);
        }
		// This runs after the level goes up, so it shows the price of the next level.
		txtGold.text = _CalcSkillUpLvCoin(_skillPos).ToString();

		// Pops the skill's hurt value in yellow, 200 units left of the row.
		ShowControl.Show(_data.hurt, new Vector3(pos.x - 200,pos.y,0),1,false,Color.yellow,true,1f);

		Audio.PlayClip ("FinishTask");
	}
	
	/// <summary>
	/// Fetched from the facade on every access, not cached.
	/// </summary>
	public HeroProxy proxy
	{
		get 
		{
			return Facade.Instance.RetrieveProxy(HeroProxy.NAME) as HeroProxy;
		}
	}
	
	/// <summary>
	/// ACTIVITY_1 and PASSIVE_1 need a hero level above the skill level. ACTIVITY_2 and PASSIVE_2
	/// add 90 minus the slot's maximum: with a maximum of 60 and skill level 40, the hero must be
	/// above level 70. Any other slot can't level.
	/// </summary>
	bool _CanLvup()
	{
        switch ((SkillPos)_skillPos)
        {
            case SkillPos.ACTIVITY_1:
            case SkillPos.PASSIVE_1:
                return hddata.dynamicData.level > hddata.dynamicData.skillLvs[_skillPos];
            case SkillPos.ACTIVITY_2:
            case SkillPos.PASSIVE_2:
                return hddata.dynamicData.level > hddata.dynamicData.skillLvs[_skillPos] + 90 - HeroManager.MAX_SKILL_LEVEL[_skillPos];
            default:
                return false;
        }
	}
	
	/// <summary>
	/// Null skill data leaves the row unchanged. A null hd keeps the hero stored earlier, so the
	/// first call needs a real hero, because the cost and the redraw read it.
	/// </summary>
	public void UpdateItem(SkillData date, HeroData hd, bool isOpen, int skillPos)
	{
		if (null == date)
		{
			return;
		}
		pos = this.transform.localPosition;
        if(hd != null)
            hddata = hd;
		_data = date;
		_skillPos = skillPos;
        isGet = isOpen;
		UpdateColor(_CalcSkillUpLvCoin(skillPos), date);
	}

    public void UpdateItemMercenary(SkillData date, HeroData hd, bool isOpen, int skillPos)
    {
        // The cost, button and background are hidden before the null check, so mercenary rows
        // never show upgrade controls.
        imgGold.gameObject.SetActive(false);
        txtGold.gameObject.SetActive(false);
        add.gameObject.SetActive(false);
        bgbtn.gameObject.SetActive(false);
        if (null == date)
        {
            return;
        }
        pos = this.transform.localPosition;
        if(hd != null)
            hddata = hd;
        _data = date;
        _skillPos = skillPos;
        isGet = isOpen;
        UpdateColorMercenary(_CalcSkillUpLvCoin(skillPos), date);
    }

	/// <summary>
	/// Finds the tier whose skill_position equals index + 1 and whose range holds the current level
	/// (lowest excluded, highest included). It then adds variable for each level past the tier's
	/// first. Example: tier 10–20, base_cost 100, variable 5, level 12 gives 100 + (12 - 10 - 1) *
	/// 5 = 105. With no matching tier the cost is 0.
	/// </summary>
	int _CalcSkillUpLvCoin(int index)
	{
        UpgradeSkillCostItem sc = System.Array.Find(TPLManager.instance.upgradeSkillCostItems, (it) =>
        {
            return it.skill_position == (index + 1) && 
                it.skill_level_lowest < hddata.dynamicData.skillLvs[index] &&
                it.skill_level_highest >= hddata.dynamicData.skillLvs[index];
        });
        if (sc != null)
        {
            return sc.base_cost + (hddata.dynamicData.skillLvs[index] - sc.skill_level_lowest - 1) * sc.variable;
        }
        return 0;
		
	}

    /// <summary>
    /// 这里会直接客户端计算并更新界面，与 proxy 的 UpdateSkill 对应。
    /// 此函数只需要加载成功保存即可，不必等网络返回。
    /// </summary>
    void _LocalCalculateUpdateSkill(int skillPos) {
        //发送网络协议
        proxy.PushSkill(skillPos, HeroMediator.currentHeroTplID);
        // The push is sent first, and the state below changes without waiting for a reply.
        int cur_skill_lv = hddata.dynamicData.skillLvs[skillPos];
        _data = hddata.skills[skillPos];
        
        // The cost is read before the level goes up, so it is the price of the level being bought.
        int cost = _CalcSkillUpLvCoin(skillPos);

        PlayerManager.instance.player.playerCoin -= cost;
        hddata.dynamicData.skillLvs[skillPos]++;
        _data.dynamicData.level++;

        // The shared point counter only goes down while it is above zero.
        if (SkillTimeManager.instance.skill.point != 0)
        {
            SkillTimeManager.instance.skill.point--;
        }
        UpdateItem(_data, hddata, isGet, skillPos);
        EventManager.Dispatch(HeroManager.instance, "UPDATE_HERO");
        EventManager.Dispatch(PlayerManager.instance, "UPDATE_PLAYER");
        // Once the points reach zero, the pushed skills are sent with UploadPushSkills.
        if (SkillTimeManager.instance.skill.point == 0)
        {
            proxy.UploadPushSkills();
        }
    }
	
	/// <summary>
	/// Gathers equip data for slots 0–5. For an unlocked skill it shows the level plus a green
	/// bonus. The bonus is the first nonzero addSkillLevel among the equips, plus calcAddSkillLevel
	/// summed over each equip's baseEquipID entries below gradeIndex (gradeIndex 3 uses entries
	/// 0–2).
	/// </summary>
	void UpdateColor(int goldsum, SkillData date)
	{
		List<EquipData> tempList = new List<EquipData> ();
		for (int j = 0; j < 6; j++)
		{
			tempList.Add(HeroManager.instance.GetEquipData(hddata.tplID, j));
		}
		
		txtGold.text = goldsum.ToString();
		name.text =string.Format("{0}", date.name);
		imgItem.spriteName = date.icon;


		if(isGet == true)
		{
			int addskillleve =0;
			for(int i = 0 ; i < tempList.Count ;i++)
			{
				for(int j = 0 ; j < hddata.dynamicData.gradeIndex ;j++)
				{
					addskillleve += HeroManager.instance.calcAddSkillLevel(HeroManager.instance.GetEquipTpl (tempList[i].baseEquipID[j]));
				}
			}
			int addLv = 0;
			if(tempList.Exists(h=>h.addSkillLevel!=0))
			{
				addLv = tempList.Find(h=>h.addSkillLevel!=0).addSkillLevel;
			}
			
			addLv+=addskillleve;
			if(addLv != 0)
			{
				skilllevel.text = string.Format("lv.{0}", hddata.dynamicData.skillLvs[_skillPos])+"[90cd39]"+"+"+addLv.ToString()+"[-]";
			}
			else
			{
				skilllevel.text = string.Format("lv.{0}", hddata.dynamicData.skillLvs[_skillPos]).ToString();
			}

			if(goldsum > PlayerManager.me.playerCoin)
			{
				txtGold.color = Color.red;
			}
			else
			{
				txtGold.color = Color.white;
			}

			imgItem.color = Color.white;			
			// The next three steps set visibility in turn, and each later one wins. The level
			// check shows the button gray or enabled. A player level below 7 then hides the button
			// and cost. Reaching the slot's MAX_SKILL_LEVEL hides them regardless.
			if(!_CanLvup())
			{
				add.gameObject.SetActive(true);
                UIUtil.SetButtonColor(add, Color.gray);
				txtGold.gameObject.SetActive(true);
				imgGold.gameObject.SetActive(true);
			}
			else
			{
				add.gameObject.SetActive(true);
				add.normalSprite = SKILL_ENABLE;
				add.pressedSprite = SKILL_PRESS;
                UIUtil.SetButtonColor(add, Color.white);
				txtGold.gameObject.SetActive(true);
				imgGold.gameObject.SetActive(true);
			}

			add.gameObject.SetActive(PlayerManager.me.playerLevel >= 7);
			txtGold.gameObject.SetActive(PlayerManager.me.playerLevel >= 7);
			imgGold.gameObject.SetActive(PlayerManager.me.playerLevel >= 7);

			if(hddata.dynamicData.skillLvs[_skillPos] >= HeroManager.MAX_SKILL_LEVEL[_skillPos])
			{
				add.gameObject.SetActive(false);
				imgGold.gameObject.SetActive(false);
				txtGold.gameObject.SetActive(false);
			}
		}
		else
		{
			// Locked skills are dimmed to 0.56 gray. Slots above 0 show a localized unlock hint
			// keyed by the slot number.
			imgItem.color = new Color(0.56f, 0.56f, 0.56f);
            add.gameObject.SetActive(false);
			txtGold.gameObject.SetActive(false);
			imgGold.gameObject.SetActive(false);

			if(_skillPos > 0)
			{
				skilllevel.text = OTManager.Get("Hero_unlock_skill_"+_skillPos);
			}
		}
	}

    /// <summary>
    /// Same name, icon and lock display as UpdateColor, but with no equipment bonus, cost colour or
    /// button handling.
    /// </summary>
    void UpdateColorMercenary(int goldsum, SkillData date)
    {
        txtGold.text = goldsum.ToString();
        name.text = string.Format("{0}", date.name);
        imgItem.spriteName = date.icon;

        if (isGet == true)
        {
            skilllevel.text = string.Format("lv.{0}", hddata.dynamicData.skillLvs[_skillPos]);
            imgItem.color = Color.white;

        }
        else
        {
            imgItem.color = new Color(0.56f, 0.56f, 0.56f);
            if (_skillPos > 0)
            {
                skilllevel.text = OTManager.Get("Hero_unlock_skill_" + _skillPos);
            }
        }
    }


	
	void OnDestroy()
	{
		Pool.GetComponent<UIEventListener>(gameObject).onPress -= _OnClickBtnOpress;
		Pool.GetComponent<UIEventListener>(add).onClick -= _OnClickBtnAdd;
	}
}
