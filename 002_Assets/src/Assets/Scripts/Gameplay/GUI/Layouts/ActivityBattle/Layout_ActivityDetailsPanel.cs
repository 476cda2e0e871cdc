/*
 * Holds the title, time and entry-count labels, plus lists of level buttons and difficulty labels,
 * all set in the Inspector.
 */
using UnityEngine;
using System.Collections.Generic;

public class Layout_ActivityDetailsPanel : Layout_Panel {
    public UILabel txtTile;
    public GameObject goTimeParent;
    public UILabel txtTime;
    public UILabel txtEnterCount;

    public List<UIButton> btnLevel;
    public List<UILabel> txtDifficulty;
}
