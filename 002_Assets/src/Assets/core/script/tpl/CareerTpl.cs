/*
 * ScriptableObject asset in the Config namespace holding a list of careers, each with id,
 * career_id, career_name and an int list canStudySkills.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using Config;

namespace Config{
public class CareerTpl : ScriptableObject {
	public List<CareerList> Tpls;
}
[System.Serializable]
public class CareerList{
    public int id;
    public int career_id;
    public string career_name;
    public List<int> canStudySkills;
    }
}
