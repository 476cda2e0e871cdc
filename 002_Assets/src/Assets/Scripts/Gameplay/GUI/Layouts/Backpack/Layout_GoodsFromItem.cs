/*
 * Holds three labels and two sprites for one entry; no methods.
 */
using UnityEngine;

public class Layout_GoodsFromItem : MonoBehaviour {	
	public UILabel desc;
	public UISprite imgItem;
	public UILabel name;
	public UILabel sum;

    public UISprite bg;
}
