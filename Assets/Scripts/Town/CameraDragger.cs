using UnityEngine;

public enum DragAlign
{
    Left,
    Center,
    Right,
}

// Slides the town camera sideways between minX and maxX; AutoDrag moves it to an edge or the middle.
public class CameraDragger : MonoBehaviour
{
    public float minX = -10f;
    public float maxX = 10f;
    public DragAlign align = DragAlign.Center;

    public void AutoDrag(DragAlign align)
    {
        this.align = align;
        Vector3 p = transform.localPosition;
        p.x = align == DragAlign.Left ? minX : align == DragAlign.Right ? maxX : (minX + maxX) / 2f;
        transform.localPosition = p;
    }
}
