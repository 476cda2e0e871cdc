/*
 * Panel that lists every garbage-type good, lays them out in a grid, and shows their total sell
 * price. Awake records the designed heights and positions, and _Init restores them before each
 * layout, because UpdateRubbishGoods grows the sizes from their current values. Pressing Enter
 * sends one sell_goods notification per listed item and then hides the panel, while Close and the
 * mask only hide it. _Dispose removes the click handlers that _Init adds.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Security;
using BasicProto;
using PureMVC.Interfaces;
using PureMVC.Patterns;

public class SellRubbishGoodsPanel : Panel
{
    private Layout_SellRubbishGoodsPanel _mLayout; private Layout_SellRubbishGoodsPanel _layout
    {
        get { if (_mLayout == null) _mLayout = GetComponent<Layout_SellRubbishGoodsPanel>(); return _mLayout; }
    } public UIButton m_btnClose { get { return _layout.m_btnClose; } }
    public UIButton m_btnEnter { get { return _layout.m_btnEnter; } }
    public PhalanxBox m_PhalanxBox { get { return _layout.m_PhalanxBox; } }
    public UILabel m_labMoneyNum { get { return _layout.m_labMoneyNum; } }
    public UnityEngine.Vector2 m_Vec2InitPosition { get { return _layout.m_Vec2InitPosition; } }
    public UnityEngine.Vector2 m_Vec2Spacing { get { return _layout.m_Vec2Spacing; } }
    public UISprite middleBg { get { return _layout.middleBg; } }
    public UISprite bg { get { return _layout.bg; } }
    public UISprite borderSprite { get { return _layout.borderSprite; } }
    public GameObject upper { get { return _layout.upper; } }
    public GameObject lower { get { return _layout.lower; } }

    int m_iPrice;
    int middeBg_Hight;
    Vector3 upper_Position;
    Vector3 lower_Position;
    int Bg_Hight;
    protected void Awake()
    {
        base.Awake();
        middeBg_Hight = middleBg.height;
        upper_Position = upper.transform.localPosition;
        lower_Position = lower.transform.localPosition;
        Bg_Hight = bg.height;

        m_labMoneyNum.text = string.Empty;
    }

    protected override void _Init()
    {
        Pool.GetComponent<UIEventListener>(m_btnEnter).onClick += _OnClickEnter;
        Pool.GetComponent<UIEventListener>(m_btnClose).onClick += _OnClickClose;
        Pool.GetComponent<UIEventListener>(Mask).onClick += _OnClickClose;

        m_iPrice = 0;

        // Without this reset a second opening would stretch the already stretched sprites again.
        middleBg.height = middeBg_Hight;
        upper.transform.localPosition = upper_Position;
        lower.transform.localPosition = lower_Position;
        bg.height = Bg_Hight;

        UpdateRubbishGoods();
    }

    void _OnClickClose(GameObject go)
    {
        Audio.PlayClickOk();
        Facade.Instance.SendNotification("HIDE_RUBBISH_GOODS_PANEL");
    }
    void _OnClickEnter(GameObject go)
    {
        var count = m_PhalanxBox.items.Count;
        for (int i = 0; i < count; i++)
        {
            var itemGoods = Pool.GetComponent<SellRubbishGoodsItem>(m_PhalanxBox.items[i]).ItemData;
            // The payload is goodsId, the count cast through short, and getTime, in that order.
            Facade.Instance.SendNotification("sell_goods", new int[] { itemGoods.goodsId, (short)itemGoods.num, itemGoods.getTime });
        }
        Facade.Instance.SendNotification("HIDE_RUBBISH_GOODS_PANEL");
    }

    protected override void _Dispose()
    {
        Pool.GetComponent<UIEventListener>(m_btnEnter).onClick -= _OnClickEnter;
        Pool.GetComponent<UIEventListener>(m_btnClose).onClick -= _OnClickClose;
        Pool.GetComponent<UIEventListener>(Mask).onClick -= _OnClickClose;
    }

    public void UpdateRubbishGoods()
    {
        List<ItemGoods> list = ItemManager.instance.GetGoodsByType(ItemGoods.GoodsType.GARBAGE);

        int count = list.Count;
        int num;
        // One item gets a single column; any other count, zero included, uses two.
        if (count == 1) num = 1;
        else num = 2;

        // Rows round up: 5 items give 3 rows, 2 give 1, and 0 give 0.
        int maxRow = (count + 1) / 2;

        // These offsets centre the grid on the initial position: two columns shift x by half a
        // spacing, and three rows shift y by one full spacing.
        float offsetX = (num - 1) * 0.5f * m_Vec2Spacing.x;
        float offsetY = (maxRow - 1) * 0.5f * m_Vec2Spacing.y;

        m_PhalanxBox.Reset(maxRow, num, count);

        Vector2 fPosition = m_Vec2InitPosition;
        fPosition.x -= offsetX;

        var oldHight = middleBg.height;
        var oldBgHeight = bg.height;
        // Each extra row adds one middle height to bg, e.g. a 100-high middle with 3 rows becomes
        // 300 and bg grows by 200; with no goods the middle height becomes 0 and bg shrinks by
        // 100.
        middleBg.height *= maxRow;
        bg.height += oldHight * (maxRow - 1);

        borderSprite.height = bg.height;

        // Upper and lower each move half the bg growth in opposite directions, 100 each for growth
        // of 200, using integer division.
        upper.transform.localPosition = new Vector3(upper.transform.localPosition.x, upper.transform.localPosition.y + (bg.height - oldBgHeight) / 2, upper.transform.localPosition.z);
        lower.transform.localPosition = new Vector3(lower.transform.localPosition.x, lower.transform.localPosition.y - (bg.height - oldBgHeight) / 2, lower.transform.localPosition.z);

        fPosition.y -= offsetY;
        m_PhalanxBox.ResetPosition(fPosition, m_Vec2Spacing);

        m_iPrice = 0;
        for (int i = 0; i < count; i++)
        {
            // Items match list order, which holds because PhalanxBox.Reset was given the same
            // count.
            Pool.GetComponent<SellRubbishGoodsItem>(m_PhalanxBox.items[i]).ItemData = list[i];
            // The total is each good's sell_price times its num, summed.
            m_iPrice += list[i].goodsEntity.sell_price * list[i].num;
        }

        m_labMoneyNum.text = m_iPrice.ToString();
    }
}
