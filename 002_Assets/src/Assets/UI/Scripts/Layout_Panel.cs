/*
 * Inspector flags for a panel: whether it is a popup, its mask, pooling, and what to hide
 * alongside it.
 */
using UnityEngine;

public class Layout_Panel : MonoBehaviour 
{
    public bool isPopup;
    public bool hasMask;
    public bool isMaskFixed;
    public bool canPool;

	public bool shouldHideScene;
	public bool shouldHideMainCity;
	public bool shouldHideParenetPanel;
}
