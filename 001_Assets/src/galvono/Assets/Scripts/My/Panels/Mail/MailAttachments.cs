/*
 * Splits a mail's attachments into two groups by looking up each item's goods type. It lays each
 * group out in its own grid box and computes a pixel height that the parent panel reads to size
 * its background. UpdateContent must run in this order: split first, because the height and both
 * grid updates read the two lists. The non-goods grid is updated before the goods grid, because
 * the goods grid's vertical position depends on the non-goods count and box.
 */
using System.Collections.Generic;
using UnityEngine;
using NetProtocol;

public class MailAttachments : MonoBehaviour
{
    public const int NON_GOODS_ATTACHMENTS_COLUMNS = 1;
    public const int GOODS_ATTACHMENTS_ROWS = 1;
    public const int GOODS_ATTACHMENTS_COLUMNS = 5;

    /// <summary>
    /// Cached lazily by _layout so GetComponent runs once per instance.
    /// </summary>
    Layout_MailAttachments _mLayout;
    List<Mail_attach_items> _nonGoodsAttachments = new List<Mail_attach_items>();
    List<Mail_attach_items> _goodsAttachments = new List<Mail_attach_items>();

    /// <summary>
    /// Recomputed on each UpdateContent; callers must read it after that call returns.
    /// </summary>
    public int totalHeight;

    Layout_MailAttachments _layout
    {
        get
        {
            if (_mLayout == null)
            {
                _mLayout = GetComponent<Layout_MailAttachments>();
            }
            return _mLayout;
        }
    }

    public PhalanxBox phalanxBoxNonGoodsAttachments
    {
        get { return _layout.phalanxBoxNonGoodsAttachments; }
    }

    public PhalanxBox phalanxBoxGoodsAttachments
    {
        get { return _layout.phalanxBoxGoodsAttachments; }
    }

    public int spaceBetweenAttachments
    {
        get { return _layout.spaceBetweenAttachments; }
    }


    public void UpdateContent(Mail_attach_items[] attachments)
    {
        _SplitAttachments(attachments);
        _CalculateHeight();

        _UpdateNonGoodsAttachments();
        _UpdateGoodsAttachments();
    }

    void _CalculateHeight()
    {
        // Fixed pixel amounts: a 20 top margin, 40 per non-goods row, a 15 gap and 80 per goods
        // row of five. Example: 2 non-goods and 7 goods give 20 + 80 + 15 + ((7-1)/5+1)*80 = 275.
        // With zero goods, (0-1)/5 truncates to 0 in C#, so one goods row of 80 is still counted.
        totalHeight = 0;
        totalHeight += 20;
        totalHeight += _nonGoodsAttachments.Count * 40;
        totalHeight += 15;
        totalHeight += ((_goodsAttachments.Count - 1)/5 + 1) * 80;
    }

    void _SplitAttachments(Mail_attach_items[] attachments)
    {
        _nonGoodsAttachments.Clear();
        _goodsAttachments.Clear();

        foreach (var attachment in attachments)
        {
            // Attachments whose template id has no goods entry go into neither list, so they are
            // not shown or counted in the height. INSTANT goods go to the one-column list and
            // every other type to the five-column grid.
            GoodsEntity goods = ItemManager.instance.GetGoodsEntity(attachment.tplId);
            if (goods != null)
            {
                if (goods.type == GoodsType.INSTANT)
                {
                    _nonGoodsAttachments.Add(attachment);
                }
                else
                {
                    _goodsAttachments.Add(attachment);
                }
            }
        }


    }

    void _UpdateNonGoodsAttachments()
    {
        if (_nonGoodsAttachments.Count > 0)
        {
            phalanxBoxNonGoodsAttachments.gameObject.SetActive(true);

            // With one column, the row count equals the item count; the third argument is the item
            // total.
            phalanxBoxNonGoodsAttachments.Reset(_nonGoodsAttachments.Count / NON_GOODS_ATTACHMENTS_COLUMNS, NON_GOODS_ATTACHMENTS_COLUMNS, _nonGoodsAttachments.Count);

            for (int i = 0; i < _nonGoodsAttachments.Count; i++)
            {
				Pool.GetComponent<MailAttachmentItem>(phalanxBoxNonGoodsAttachments.items[i]).UpdateContent(_nonGoodsAttachments[i], "X");
            }
        }
        else
        {
            phalanxBoxNonGoodsAttachments.gameObject.SetActive(false);
        }

    }

    void _UpdateGoodsAttachments()
    {
        if (_goodsAttachments.Count > 0)
        {
            phalanxBoxGoodsAttachments.gameObject.SetActive(true);

            phalanxBoxGoodsAttachments.Reset((_goodsAttachments.Count - 1)/ GOODS_ATTACHMENTS_COLUMNS + 1, GOODS_ATTACHMENTS_COLUMNS, _goodsAttachments.Count);
		
			for (int i = 0; i < _goodsAttachments.Count; i++)
            {
				Pool.GetComponent<MailAttachmentItem>(phalanxBoxGoodsAttachments.items[i]).UpdateContent(_goodsAttachments[i], string.Empty);
            }

            // With non-goods present, the goods grid is placed at the non-goods box's y, plus the
            // row count times that box's vertical spacing, plus the configured gap. Example: 2
            // rows, spacing y of -40, box y of 0 and a gap of -15 give -95. Without non-goods, it
            // takes the non-goods box's y minus 10.
            float pos = _nonGoodsAttachments.Count > 0 ? (_nonGoodsAttachments.Count / NON_GOODS_ATTACHMENTS_COLUMNS) * phalanxBoxNonGoodsAttachments.m_Spacing.y + phalanxBoxNonGoodsAttachments.transform.localPosition.y + spaceBetweenAttachments : phalanxBoxNonGoodsAttachments.transform.localPosition.y - 10;
            phalanxBoxGoodsAttachments.transform.localPosition = new Vector3(phalanxBoxGoodsAttachments.transform.localPosition.x, pos, phalanxBoxGoodsAttachments.transform.localPosition.z);

        }
        else
        {
            phalanxBoxGoodsAttachments.gameObject.SetActive(false);
        }
    }
}
