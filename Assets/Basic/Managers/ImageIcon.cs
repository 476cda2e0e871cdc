using UnityEngine;

namespace Basic.Managers
{
    // An item icon (view with Layout_ImageIcon): icon, quality frame, part badge and the count ("" for 0).
    public class ImageIcon : MonoBehaviour
    {
        public int goodsId { get; private set; }

        public void UpdateContent(int id, int count = 0)
        {
            goodsId = id;
            Layout_ImageIcon layout = GetComponent<Layout_ImageIcon>();
            if (layout == null) return;
            UIUtil.SetItemSprite(layout.imgIcon, layout.imgGrade, layout.imgPart, ItemManager.instance.GetGoodsEntity(id));
            if (layout.txtCount != null) layout.txtCount.text = count > 0 ? count.ToString() : "";
        }
    }
}
