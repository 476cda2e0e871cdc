using UnityEngine;
/// <summary>
/// Layout_SmoothSlider
/// </summary>
public class Layout_SmoothSlider : MonoBehaviour {
	
}
