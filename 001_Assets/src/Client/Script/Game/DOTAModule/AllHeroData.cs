/*
 * Asset that holds the list of hero data entries, serialized by Unity.
 */
using UnityEngine;
using System.Collections.Generic;

public class AllHeroData : ScriptableObject
{
    [SerializeField]
    public List<HeroData> heroes;
}
