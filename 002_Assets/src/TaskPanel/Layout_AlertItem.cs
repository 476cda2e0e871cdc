/*
 * Alert entry: one icon sprite and one text label.
 */
using UnityEngine;

public class Layout_AlertItem : MonoBehaviour 
{
	public UISprite icon;	//icon(Sprite)

	public UILabel text;	//提示(Text)
}
