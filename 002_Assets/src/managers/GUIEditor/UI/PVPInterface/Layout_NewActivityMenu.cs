/*
 * Menu entry layout with a name label and a hot flag sprite.
 */
using UnityEngine;

public class Layout_NewActivityMenu : MonoBehaviour
{
    public UILabel activityNameLabel;
    public UISprite hotFlag;
}
