/*
 * Equipment slot that shows one GoodsEntity. Replace passes to _Attach. For an entity, _Attach
 * stores it, sets the icon from the entity's icon, sets a fixed frame sprite and tints the frame
 * by quality through ItemManager. For null, it logs a debug message and clears the stored entity
 * and both sprites. Layout parts come from the required component, fetched on first access.
 */
using UnityEngine;

[RequireComponent(typeof(Layout_EquipmentItemSlot))]
public class EquipmentItemSlot : MonoBehaviour
{

    private Layout_EquipmentItemSlot _mLayout;

    private GoodsEntity _entity;

    private Layout_EquipmentItemSlot _layout
    {
        get
        {
            if (_mLayout == null)
            {
                _mLayout = GetComponent<Layout_EquipmentItemSlot>();
            }

            return _mLayout;
        }
    }

    //物品图标
    public UISprite imgIcon
    {
        get { return _layout.imgIcon; }
    }

    //前景1
    public UISprite foreGround
    {
        get { return _layout.foreGround; }
    }

    public GoodsEntity observedItem
    {
        get { return _entity; }
    }

    public void Replace(GoodsEntity entity)
    {
        _Attach(entity);
    }

    private void _Attach(GoodsEntity entity)
    {
        if (entity != null)
        {
            _entity = entity;
            // The icon value is converted to the sprite name with ToString.
            imgIcon.spriteName = entity.icon.ToString();

            foreGround.color = ItemManager.instance.GetGradeColor(entity.quality);//颜色
            foreGround.spriteName = "bk_zhuangbei_01";

        }
        else
        {
            Log.Debug("item is null");

            _entity = null;
            imgIcon.spriteName = string.Empty;
            foreGround.spriteName = string.Empty;
        }
    }

    private void OnClick()
    {
    }
}
