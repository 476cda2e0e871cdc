using UnityEngine;
/// <summary>
/// Layout_SpriteGradual
/// </summary>
public class Layout_SpriteGradual : MonoBehaviour {
	
	/// <summary>
	/// Holds a prefab reference only; renaming the field loses its link.
	/// </summary>
	public UISprite m_Sp;
	
	
}
