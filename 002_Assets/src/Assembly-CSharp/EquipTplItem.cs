/*
 * Holds one equipment template's stat bonuses and upgrade cost, and turns the packed upgrade-item
 * string into a list of template id and count pairs the first time that list is read.
 */
using UnityEngine;
using System.Text.RegularExpressions;
using System.Collections.Generic;

[System.Serializable]
public class EquipTplItem
{
    public int id;
	public string name;
	public string desc;
	public int icon;
	public int strength = 0;
	public int intelligence = 0;
	public int agility = 0;
	public int maxhealth = 0;
	public int maxenergy = 0;
	public int attack = 0;
	public int magic = 0;
	public int defense = 0;
	public int antimagic = 0;
	public int phycrit = 0;
	public int magiccrit = 0;
	public int hpspeed = 0;
	public int mpspeed = 0;
	public int phypen = 0;
	public int magicpen = 0;
	public int vampire = 0;
	public int cure = 0;
	public int dodge = 0;
	public int energycostdec = 0;
	public int attackdistance = 0;
	public int attackspeed = 0;
	public int movespeed = 0;
	public int forgingcost;
	public int forginglevel;
	public int lvup_need_coin = 0;
	public string lvup_need_items = null;
	public int gradeColor = 0;
	public int addSkillLevel = 0;
	public int silenceDefend = 0;
	public int desTimer = 0;
	public int equipHitrate = 0;	
	
	private List<LvupItem> _lvupNeedItems = null;
	public List<LvupItem> lvupNeedItems
	{
		get
		{
			// The list is parsed once and cached, so later changes to lvup_need_items are not
			// picked up.
			if(_lvupNeedItems == null)
			{
				_lvupNeedItems = new List<LvupItem>();
				if(lvup_need_items.Length >= 4)
				{
					// Two characters are dropped from each end, so "{{101,2},{102,3}}" becomes
					// "101,2},{102,3"; a string shorter than four characters leaves the list
					// empty.
					string testStr = lvup_need_items.Substring(2, lvup_need_items.Length - 4);
					string[] strs = Regex.Split(testStr,"},{");
					
					for(int i=0;i<strs.Length;i++)
					{
						string[] temp = Regex.Split(strs[i],",");
						// Each piece gives an id and a count, so "101,2" becomes tplID 101 and
						// count 2; any further fields are ignored.
						_lvupNeedItems.Add(new LvupItem{ tplID = int.Parse(temp[0]), count = int.Parse(temp[1])});
					}
				}
			}
			return _lvupNeedItems;
		}
	}
}

public class LvupItem
{
	public int tplID;
	public int count;
}
