/*
 * Soul stone item layout with description, name and sum labels and one sprite.
 */
using UnityEngine;

public class Layout_GetSoulStoneItem : MonoBehaviour {

    public UILabel desc;
    public UISprite imgItem;
    public UILabel name;
    public UILabel sum;
}
