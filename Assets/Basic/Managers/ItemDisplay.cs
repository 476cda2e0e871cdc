/*
 * Shows an item's sprites and localized name, finding its child widgets by name on each update; an
 * id is first turned into an entity through ItemManager.
 */
using UnityEngine;

namespace Basic.Managers
{
    // An item with its name: children imgIcon, imgGrade, imgPart and txtName.
    public class ItemDisplay : MonoBehaviour
    {
        public GoodsEntity goods { get; private set; }

        public void UpdateContent(int goodsId)
        {
            UpdateContent(ItemManager.instance.GetGoodsEntity(goodsId));
        }

        public void UpdateContent(GoodsEntity entity)
        {
            goods = entity;
            // A null entity still clears goods but leaves the shown sprites and name as they were.
            if (entity == null) return;
            UIUtil.SetItemSprite(UIUtil.GetChildByName<UISprite>(gameObject, "imgIcon", true), UIUtil.GetChildByName<UISprite>(gameObject, "imgGrade", true),
                UIUtil.GetChildByName<UISprite>(gameObject, "imgPart", true), entity);
            UILabel name = UIUtil.GetChildByName<UILabel>(gameObject, "txtName", true);
            if (name != null) name.text = OTManager.Get(entity.goods_name);
        }
    }
}
