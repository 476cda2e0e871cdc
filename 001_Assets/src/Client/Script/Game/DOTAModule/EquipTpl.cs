using UnityEngine;
using System.Collections.Generic;
using System.Text.RegularExpressions;

public class LvupItem
{
	public int tplID;
	public int count;
}

public class EquipTpl : ScriptableObject
{
	public EquipTplItem[] tpls;
}
[System.Serializable]
public class EquipTplItem
{
	public int id;
	public string name;
	public string desc;
	public int icon;
	public int strength;
	public int intelligence;
	public int agility;
	public int maxhealth;
	public int maxenergy;
	public int attack;
	public int magic;
	public int defense;
	public int antimagic;
	public int phycrit;
	public int magiccrit;
	public int hpspeed;
	public int mpspeed;
	public int phypen;
	public int magicpen;
	public int vampire;
	public int cure;
	public int dodge;
	public int energycostdec;
	public int attackdistance;
	public int attackspeed;
	public int movespeed;
	public int forgingcost;
	public int forginglevel;
	public int lvup_need_coin;
	public string lvup_need_items;
	public int gradeColor;

	private List<LvupItem> _lvupNeedItems;
	
	public List<LvupItem> lvupNeedItems
	{
		get
		{
			if (_lvupNeedItems == null)
			{
				_lvupNeedItems = new List<LvupItem>();
				if (lvup_need_items.Length >= 4)
				{
					string lvupNeedItems = lvup_need_items.Substring(2, lvup_need_items.Length - 4);
					string[] lvups = Regex.Split(lvupNeedItems, "},{");
					for (int j = 0; j < lvups.Length; j++)
					{
						string[] lvupInfo = Regex.Split(lvups[j], ",");
						_lvupNeedItems.Add(new LvupItem() { tplID = int.Parse(lvupInfo[0]), count = int.Parse(lvupInfo[1]) });
					}
				}
			}
			return _lvupNeedItems;
		}
	}
}
