using UnityEngine;

// A hero's line in the fight statistics: the damage it dealt, as a number and as a bar against the highest damage.
public class HeroStatisticsItem : MonoBehaviour
{
    private Layout_HeroStatisticsItem _mLayout;
    private Layout_HeroStatisticsItem _layout { get { if (_mLayout == null) { _mLayout = GetComponent<Layout_HeroStatisticsItem>(); } return _mLayout; } }

    public void UpdateContent(int hurt, int maxHurt)
    {
        if (_layout == null) return;
        if (_layout.barHurt != null) _layout.barHurt.value = maxHurt > 0 ? Mathf.Clamp01((float)hurt / maxHurt) : 0f;
        if (_layout.txtHurt != null) _layout.txtHurt.text = hurt.ToString();
    }
}
