using UnityEngine;
using ClientServerCommon;
using WoW;


/// <summary>
/// Generic icon with an icon sprite, a count label, grade and part sprites, and an isCan sprite.
/// </summary>
public class Layout_ImageIcon : MonoBehaviour
{
	public UISprite imgIcon;
	public UILabel txtCount;
	
	public UISprite imgGrade;
	public UISprite imgPart;
	public UISprite isCan;
}
