/*
 * Attachments layout that splits entries into two PhalanxBox groups over a background sprite.
 */
using UnityEngine;

public class Layout_MailAttachments : MonoBehaviour
{
    public UISprite spriteAttachmentsBg;
    public PhalanxBox phalanxBoxNonGoodsAttachments;
    public PhalanxBox phalanxBoxGoodsAttachments;
    public int spaceBetweenAttachments;//附件之间距离
}
