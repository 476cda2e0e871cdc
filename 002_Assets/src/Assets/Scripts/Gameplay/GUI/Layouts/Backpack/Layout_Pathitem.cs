/*
 * Holds three labels and an item sprite for one entry.
 */
using UnityEngine;

public class Layout_Pathitem : MonoBehaviour {
		public UILabel desc;
		public UILabel name;
		public UILabel sum;
		public UISprite imgItem;
}
