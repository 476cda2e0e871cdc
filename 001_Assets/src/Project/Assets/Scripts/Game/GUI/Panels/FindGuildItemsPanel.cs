/*
 * A masked popup that lays out a row of reward icons and closes itself when the mask behind it is
 * clicked. The click handler is attached in _Init and detached in _Dispose, and UpdateContent
 * fills the row from a reward list.
 */
using UnityEngine;
using System.Collections.Generic;

public class FindGuildItemsPanel : Panel
{

    private PhalanxBox phxItems;

	protected override void _PreStart()
	{
		hasMask = true;
    }

    protected override void _Init()
    {
        phxItems = UIUtil.GetChildByName<PhalanxBox>(gameObject, "phxItems");
        Pool.GetComponent<UIEventListener>(Mask).onClick += _OnClickMask;
    }

    protected override void _Dispose()
    {
        Pool.GetComponent<UIEventListener>(Mask).onClick -= _OnClickMask;
    }


    private void _OnClickMask(GameObject go)
    {
        Pool.Recycle(gameObject);
    }


    public void UpdateContent(List<MutualDotaData.DotaReward> items)
    {
        if (items != null && items.Count > 0)
        {
            // Shifts the row left by half its total span so that it sits centred. For example, 3
            // items with 100 spacing move it 100 units left, and a single item does not move it at
            // all.
            phxItems.transform.localPosition -= new Vector3(phxItems.m_Spacing.x * (items.Count - 1) / 2f, 0f, 0f);
            phxItems.Reset(1, items.Count, items.Count);

            for (int i = 0; i < phxItems.maxItemCount; i++)
            {
                Pool.GetComponent<ImageIcon>(phxItems.items[i]).UpdateContent(items[i].item_id, items[i].count);
            }
        }
    }

    
}
