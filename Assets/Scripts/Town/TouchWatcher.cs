using System;
using UnityEngine;

// Touches on the town's 3-D objects (buildings): the object pressed, released and tapped. NGUI's camera sends
// OnPress/OnClick to a touched object; a TouchWatcher on that object passes them on to the listeners.
public class TouchWatcher : MonoBehaviour
{
    public static event Action<GameObject> onClickTargetHandler;
    public static event Action<GameObject> onMouseDownTargetHandler;
    public static event Action onMouseUp;

    void OnPress(bool isPressed)
    {
        if (isPressed)
        {
            if (onMouseDownTargetHandler != null) onMouseDownTargetHandler(gameObject);
        }
        else if (onMouseUp != null) onMouseUp();
    }

    void OnClick()
    {
        if (onClickTargetHandler != null) onClickTargetHandler(gameObject);
    }
}
