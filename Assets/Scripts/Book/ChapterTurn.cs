using UnityEngine;

// A turn (stage) button on a chapter page: its size and the stars won in it, set under the icon.
// isArrow marks the turn to play next (the panel puts its arrow on it): it shows no stars yet.
public class ChapterTurn : MonoBehaviour
{
    private Layout_ChapterTurn _mLayout;

    protected Layout_ChapterTurn _layout
    {
        get
        {
            if (_mLayout == null) _mLayout = GetComponent<Layout_ChapterTurn>();
            return _mLayout;
        }
    }

    public void UpdateContent(int width, int height, bool isArrow = false, int stars = 0)
    {
        _SetSize(width, height);
        int shown = isArrow ? 0 : Mathf.Clamp(stars, 0, _layout.MAX_STARS > 0 ? _layout.MAX_STARS : stars);
        if (_layout.starsBg != null)
        {
            _layout.starsBg.gameObject.SetActive(shown > 0);
            _SetY(_layout.starsBg.transform, _layout.middleY - height / 2f);
        }
        if (_layout.stars != null)
        {
            _layout.stars.gameObject.SetActive(shown > 0);
            _layout.stars.Reset(1, shown, shown);
            _SetY(_layout.stars.transform, _layout.middleY - height / 2f);
        }
    }

    protected void _SetSize(int width, int height)
    {
        if (_layout.icon != null) _layout.icon.SetDimensions(width, height);
        BoxCollider box = GetComponent<BoxCollider>();
        if (box != null) box.size = new Vector3(width, height, box.size.z);
    }

    private static void _SetY(Transform t, float y)
    {
        Vector3 p = t.localPosition;
        t.localPosition = new Vector3(p.x, y, p.z);
    }
}
