/*
 * Panel layout that wraps one Layout_HeroDetailedInfoItem with a close button and two pointer
 * objects.
 */
using UnityEngine;

public class Layout_HeroDetailedInfoPanel : Layout_Panel
{
    public UIButton btnClose;

	public Layout_HeroDetailedInfoItem heroDetailedInfoItem;
    
    public GameObject goLeftPointer;
    public GameObject goRightPointer;
}
