/*
 * Takes a snapshot of every UIWidget under the object, inactive ones included, together with its
 * colour at construction. SetColorGray and ResetColor walk the two parallel lists by index.
 */
using System.Collections.Generic;
using UnityEngine;

// greys out / restores the widgets under a game object (e.g. a buy button that cannot be used)
public class GameObjectColorHelper
{
    private List<UIWidget> _widgets = new List<UIWidget>();
    private List<Color> _colors = new List<Color>();

    public GameObjectColorHelper(GameObject go)
    {
        if (go == null) return;
        foreach (UIWidget w in go.GetComponentsInChildren<UIWidget>(true))
        {
            _widgets.Add(w);
            _colors.Add(w.color);
        }
    }

    public void SetColorGray()
    {
        for (int i = 0; i < _widgets.Count; i++)
        {
            // The grey keeps each widget's original alpha, so widgets that were faded stay faded.
            if (_widgets[i] != null) _widgets[i].color = new Color(0.5f, 0.5f, 0.5f, _colors[i].a);
        }
    }

    public void ResetColor()
    {
        for (int i = 0; i < _widgets.Count; i++)
        {
            // This restores the colours from the constructor's snapshot, so any colour set after
            // construction is overwritten.
            if (_widgets[i] != null) _widgets[i].color = _colors[i];
        }
    }

    /// <summary>
    /// After Clear, both colour methods do nothing and the widgets keep their current colours.
    /// </summary>
    public void Clear()
    {
        _widgets.Clear();
        _colors.Clear();
    }
}
