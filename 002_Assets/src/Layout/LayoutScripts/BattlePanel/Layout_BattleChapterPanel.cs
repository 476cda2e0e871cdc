/*
 * Chapter-selection layout with turn buttons, two width and height pairs, and three sprite names;
 * Layout_TeamBattleChapterPanel derives from it.
 */
using UnityEngine;
using System.Collections.Generic;

public class Layout_BattleChapterPanel : MonoBehaviour {
    public List<UIButton> btnTurn;
    public int bigHeight;
    public int bigWidth;
    public int smallHeight;
    public int smallWidth;
    public string smallTurnPassedSprite;
    public string smallTurnUnpassedSprite;
    public string smallTurnNowSprite;
    public GameObject goArrow;
    public GameObject goFinger;
}
