/*
 * Asset that lists background names and picks one at random, leaving out the pvp background.
 */
using UnityEngine;
using System.Collections.Generic;

public class DotaBackground : ScriptableObject
{
    public List<string> all;
    public string pvpBg = "3005";
    
    public List<string> allWithoutPvp
    {
        get
        {
            // Builds a new filtered list on every access, so Random filters the list several times
            // in one call.
            return all.FindAll(item => item != pvpBg);
        }
    }

    public bool Exist(string name)
    {
        return all.Exists(n => n == name);
    }
    
    public string Random()
    {
        int index = UnityEngine.Random.Range(0, allWithoutPvp.Count);
        Debug.Log("DotaBackground " + index);
        // With an empty filtered list, Range(0, 0) gives 0, which is never used as an index; null
        // is returned instead.
        if (allWithoutPvp.Count > 0)
        {
            Debug.Log("DotaBackground " + allWithoutPvp[index]);
            return allWithoutPvp[index];
        }
        
        Debug.Log("DotaBackground return null");
        
        return null;
    }
}
