/*
 * Holds a single inspector-assigned title label for a chapter entry.
 */
using UnityEngine;

public class Layout_SetChapterLabelState : MonoBehaviour {

    public UILabel txtTitle;
}
