/*
 * Asset that holds an array of equipment template items.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Text.RegularExpressions;

public class EquipTpl : ScriptableObject
{
	public EquipTplItem[] tpls;
}
