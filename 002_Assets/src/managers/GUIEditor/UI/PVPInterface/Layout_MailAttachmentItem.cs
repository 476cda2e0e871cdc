/*
 * Attachment item layout with sprites, a number label and a star parent object.
 */
using UnityEngine;

public class Layout_MailAttachmentItem : MonoBehaviour
{
    public UISprite foreGroundSprite;
    public UISprite attachmentIconSprite;
    public UILabel numLabel;
    public UISprite spritePart;

    public GameObject newStarparent;


}
