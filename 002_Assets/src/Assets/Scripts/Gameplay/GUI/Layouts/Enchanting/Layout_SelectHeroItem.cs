/*
 * Holds an icon object and a hero photo layout; no methods.
 */
using UnityEngine;


public class Layout_SelectHeroItem : MonoBehaviour { 
    public GameObject goHeroIcon;
    public Layout_HeroPhoto heroPhoto;
}
