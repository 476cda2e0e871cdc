/*
 * Shows one mail attachment. It looks up the goods entity by template id, draws the icon in one of
 * two ways and writes the count. For pet convert items it also lays out a row of stars matching
 * the hero's base star count, centred on the star parent. A click, hooked in Awake and unhooked in
 * OnDestroy, opens a reward info panel for the goods shown last.
 */
using UnityEngine;
using NetProtocol;

/// <summary>
/// 每个附件类
/// </summary>    
public class MailAttachmentItem : MonoBehaviour 
{
    private Layout_MailAttachmentItem _mLayout;
    private Layout_MailAttachmentItem _layout
    {
        get 
        {
            if(_mLayout == null)
            {
                _mLayout = GetComponent<Layout_MailAttachmentItem>();
            }
            return _mLayout;
        }
    }
    /// <summary>
    /// 附件带的新星的父物体所挂组件
    /// </summary>
    /// <value>The new star parent.</value>
    public GameObject newStarParent
    {
        get 
        {
            return  _layout.newStarparent;
        }
    }
    /// <summary>
    /// 附件的图片地址
    /// </summary>
    public UISprite foreGroundSprite
    {
        get {
            return _layout.foreGroundSprite;
        }
    }

    /// <summary>
    /// 附件类型图标
    /// </summary>
    public UISprite attachmentIconSprite
    {
        get 
        {
            return _layout.attachmentIconSprite; 
        }
    }
    /// <summary>
    /// 附件数量
    /// </summary>
    public UILabel numLabel
    {
        get {
            return _layout.numLabel;
        }
    }
    /// <summary>
    /// The sprite part.
    /// </summary>
    /// <value>The sprite part.</value>
    public UISprite spritePart
    {
        get {
            return _layout.spritePart;
        }
    }
    GoodsEntity itemInfo;

    /// <summary>
    /// 根据数据设置附件Item的数据
    /// </summary>
    /// <param name="attachment">附件数据</param>
    public void UpdateContent(Mail_attach_items attachment,string preNumStr = "")
    {
        // Stars are hidden first, so a reused item does not keep stars from a previous attachment.
        if (newStarParent != null)
        {
            newStarParent.gameObject.SetActive(false);
        }

        var mail = ItemManager.instance.GetGoodsEntity(attachment.tplId);
        // Kept for the click handler, which does nothing until this is set.
        itemInfo = mail;
        // Icon-type goods use the entity's icon directly as a simple sprite, with the type icon
        // cleared and the part sprite hidden. All other goods go through UIUtil.SetItemSprite.
        if(mail.type == (int)GoodsType.ICON_GOODS_ID ||
            mail.type == (int)GoodsType.ICON_GOODS)
        {
            foreGroundSprite.type = UISprite.Type.Simple;
            foreGroundSprite.spriteName = mail.icon;
            attachmentIconSprite.spriteName = string.Empty;
            spritePart.gameObject.SetActive(false);
        }
        else
        {
            UIUtil.SetItemSprite(attachmentIconSprite,foreGroundSprite,spritePart,mail,false);
        }

        // Example: preNumStr "x" and count 5 give "x5".
        numLabel.text = preNumStr + attachment.count;

        if (mail.type == (int)GoodsType.PET_CONVERT_ITEM)
        {
            if (newStarParent == null)
            {
                return;
            }
            newStarParent.gameObject.SetActive(true);
            // The entity's subtype is used as the pet id to find the hero.
            HeroData curHero = HeroManager.instance.GetAllHeroByPetid(mail.subtype);
            if (curHero != null)
            {

                int heroStarCount = curHero.baseStar; //英雄的最初星级

                newStarParent.GetComponent<Phalanx>().Reset(1, heroStarCount, heroStarCount);
                Vector3 attachMaxIconLocalPos = newStarParent.transform.localPosition;
                // The cast truncates the current x to an integer.
                int initPos = (int)newStarParent.transform.localPosition.x;
                //newStarParent的中心坐标加上每个星的宽度乘以（-1+个数）的一半恰好为整行的最左边的坐标
                attachMaxIconLocalPos.x = initPos - newStarParent.GetComponent<Phalanx>().spacing * (heroStarCount - 1) / 2;
                newStarParent.transform.localPosition = attachMaxIconLocalPos;
            }
        }
    }

    void Awake()
    {
        Pool.GetComponent<UIEventListener>(this).onClick += _OnClickItem;
    }

    void _OnClickItem(GameObject go)
    {
        if(itemInfo != null)
        {
            var wipeRewardInfo = Pool.GetComponent<WipeRewardInfo>(
                Pool.Get("GUI_WipeRewardItemInfoPanel", Scene.Instance.uiLayer2D));
            wipeRewardInfo.UpdateWipeRewardInfo(itemInfo);
        }
    }
    void OnDestroy()
    {
        Pool.GetComponent<UIEventListener>(this).onClick -= _OnClickItem;
    }
}
