/*
 * Layout for one chapter turn entry; Layout_ChapterTurnTeam extends it with a progress player.
 */
using UnityEngine;

public class Layout_ChapterTurn : MonoBehaviour 
{
    public int MAX_STARS;
    public UISprite icon;
    public UISprite starsBg;
    public Phalanx stars;
    public float middleY;
}
