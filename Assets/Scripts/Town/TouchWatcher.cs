using System;
using UnityEngine;

// Touches on the town's 3-D objects (buildings): each frame it reads the touch (Input) and casts the main camera's ray
// through it at the colliders under its object; it tells the listeners the object pressed, the release, and the object
// tapped (pressed and released on the same one).
public class TouchWatcher : MonoBehaviour
{
    public static event Action<GameObject> onClickTargetHandler;
    public static event Action<GameObject> onMouseDownTargetHandler;
    public static event Action onMouseUp;

    private GameObject _pressed;

    void Update()
    {
        if (Input.GetMouseButtonDown(0))
        {
            _pressed = _Hit();
            if (_pressed != null && onMouseDownTargetHandler != null) onMouseDownTargetHandler(_pressed);
        }
        if (Input.GetMouseButtonUp(0))
        {
            GameObject released = _Hit();
            if (onMouseUp != null) onMouseUp();
            if (released != null && released == _pressed && onClickTargetHandler != null) onClickTargetHandler(released);
            _pressed = null;
        }
    }

    private GameObject _Hit()
    {
        Camera cam = Camera.main;
        if (cam == null) return null;
        Ray ray = cam.ScreenPointToRay(Input.mousePosition);
        RaycastHit hit, nearest = new RaycastHit();
        float distance = cam.farClipPlane;
        foreach (Collider col in GetComponentsInChildren<Collider>())
            if (col.Raycast(ray, out hit, distance)) { distance = hit.distance; nearest = hit; }
        return nearest.collider != null ? nearest.collider.gameObject : null;
    }
}
