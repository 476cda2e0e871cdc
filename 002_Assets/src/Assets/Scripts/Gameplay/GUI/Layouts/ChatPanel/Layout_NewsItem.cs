/*
 * Holds the widgets one message entry shows: name, level, avatar and frame, content, time, sent-to
 * labels, background, separator and two month-card sprites.
 */
using UnityEngine;

public class Layout_NewsItem : MonoBehaviour {    
    public UILabel name;
    public UILabel content;
    public UILabel level;
    public UISprite imgItem;
    public UISprite imgLevelBg;
    public UISprite imgHeroFrame;
    public UILabel time;
    public UILabel textSendToMe;
    public UILabel textSendToOther;
    public UISprite bg;
    public UISprite imgMonthCard;
    public UISprite line;
    public UISprite webMonthCard;
}
