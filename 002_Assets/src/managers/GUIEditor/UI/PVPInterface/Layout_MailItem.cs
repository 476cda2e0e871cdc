/*
 * Mail row layout with title, sender and date labels and icon, border and part sprites.
 */
using UnityEngine;

public class Layout_MailItem : MonoBehaviour
{
    public UILabel labelTitle;
    public UILabel labelSender;
    public UILabel labelDate;
    public UISprite spriteIcon;
    public UISprite spriteBorder;
    public UISprite spritePart;
}
