/*
 * Mail detail panel layout with title, content, sender and read labels, background sprites, read
 * and close buttons, and an embedded Layout_MailAttachments block.
 */
using UnityEngine;

public class Layout_MailDetails : Layout_Panel
{
    public UILabel labelTitle;
    public UISprite spriteTitleBg;                                                                                                                              
    public UILabel labelContent;
    public UILabel labelSender;
    public UILabel labelRead;
    public Layout_MailAttachments goAttachments;
    public UIButton buttonRead;
    public UIButton buttonClose;
    public UISprite contentBg;
}
