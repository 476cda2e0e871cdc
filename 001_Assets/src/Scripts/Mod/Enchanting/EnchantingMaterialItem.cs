/*
 * A pooled list cell for one inventory material used in enchanting. Clicking the cell moves one
 * unit into the EnchantingProxy's material selection, and its reduce button takes one back.
 * usedItemCount tracks the units this cell has handed over, so the count shown is the stack size
 * minus that. Every change ends in UpdateEnchantingMaterialItem, which redraws the count, the icon
 * and the reduce button. Click handlers are attached on enable and detached on disable or destroy,
 * and the used count is reset to zero on both enable and disable.
 */
using UnityEngine;
using NetProtocol;
using PureMVC.Patterns;

public class EnchantingMaterialItem : MonoBehaviour, IAsynPhalanxItem<ItemGoods>
{
    private Layout_EnchantingMaterialItem _mLayout;
    private int itemCount;           //背包中拥有的道具数量
    /// <summary>
    /// Units of this stack now added to the proxy; the click handler never raises it above
    /// _data.num.
    /// </summary>
    private int usedItemCount;
    private ItemGoods _data;

    private Layout_EnchantingMaterialItem _layout
    {
        get
        {
            if (_mLayout == null)
            {
                _mLayout = GetComponent<Layout_EnchantingMaterialItem>();
            }
            return _mLayout;
        }
    }

    public UISprite imgIcon { get { return _layout.imgIcon; } }

    public UISprite imgFrame { get { return _layout.imgFrame; } }

    public UISprite imgPart { get { return _layout.imgPart; } }

    public UILabel txtCount { get { return _layout.txtCount; } }

    public UIButton btnReduce { get { return _layout.btnReduce; } }

    public UIWidget uiWidge { get { return _layout.uiWidge; } }

    public ItemGoods data
    {
        get { return _data; }
        set
        {
            if (value != _data)
            {
                _data = value;
            }

            if (_data != null)
            {
                UpdateEnchantingMaterialItem(_data);
            }
        }
    }

    private EnchantingProxy proxy
    {
        get { return Facade.Instance.RetrieveProxy(EnchantingProxy.NAME) as EnchantingProxy; }
    }

    void OnEnable()
    {
        usedItemCount = 0;

        Pool.GetComponent<UIEventListener>(btnReduce.gameObject).onClick += _OnReduceClick;
        Pool.GetComponent<UIEventListener>(gameObject).onClick += _OnMaterialClick;
    }

    void OnDestroy()
    {
        Pool.GetComponent<UIEventListener>(btnReduce.gameObject).onClick -= _OnReduceClick;
        Pool.GetComponent<UIEventListener>(gameObject).onClick -= _OnMaterialClick;
        this._data = null;

    }

    void OnDisable()
    {
        usedItemCount = 0;

        Pool.GetComponent<UIEventListener>(btnReduce.gameObject).onClick -= _OnReduceClick;
        Pool.GetComponent<UIEventListener>(gameObject).onClick -= _OnMaterialClick;
        this._data = null;
    }

    private void _OnMaterialClick(GameObject go)
    {
        // Once the equipment's experience reaches the total the proxy reports for all levels, the
        // panel is told the experience is full and nothing is added.
        if (proxy.currentEquipExp >= proxy.GetCurrentEquipAllEnchantingExp())
        {
            Facade.Instance.SendNotification(EnchantingNote.UPDATE_ENCHANTING_PANEL, new object[] { EnchantingPanel.EnchantState.Enchanting_Exp_Full, 0 });
            return;
        }

        if(usedItemCount >= _data.num)
        {
            return;
        }

        usedItemCount++;

        proxy.AddMaterials(_data.goodsId, _data.goodsEntity.enchantingExp, _data);
        UpdateEnchantingMaterialItem(_data);
    }

    private void _OnReduceClick(GameObject go)
    {
        usedItemCount--;

        proxy.SubMaterials(_data.goodsId);
        UpdateEnchantingMaterialItem(_data);
    }

    public void UpdateEnchantingMaterialItem(ItemGoods item)
    {
        _data = item;
        itemCount = _data.num;
        // For example, a stack of 5 with 2 in use shows 3.
        itemCount = itemCount - usedItemCount;

        // The reduce button only appears while at least one unit is in use.
        if (usedItemCount > 0)  btnReduce.gameObject.SetActive(true);
        else btnReduce.gameObject.SetActive(false);

        txtCount.text = itemCount.ToString();
        UIUtil.SetItemSprite(imgIcon, imgFrame, imgPart, item.goodsEntity, false);
    }



}
