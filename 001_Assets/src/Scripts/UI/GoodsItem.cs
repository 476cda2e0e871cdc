/*
 * Goods display cell. When UpdateContent gets type 1, it shows the given icon and name with a
 * frame tinted by grade. Any other type hides the frame object and uses a fixed icon with the
 * given name. The type 1 branch never calls SetActive, so the frame stays in whatever active state
 * an earlier call left it.
 */
using UnityEngine;

[RequireComponent(typeof(Layout_GoodsItem))]
public class GoodsItem : MonoBehaviour {

    private Layout_GoodsItem _mLayout;

    private Layout_GoodsItem _layout
    {
        get
        {
            if (_mLayout == null)
            {
                _mLayout = GetComponent<Layout_GoodsItem>();
            }

            return _mLayout;
        }
    }

    /// <summary>
    ///  物品的图片
    /// </summary>
    public UISprite iconSprite
    {
        get { return _layout.iconSprite; }
    }

    /// <summary>
    /// 物品的名字
    /// </summary>
    public UILabel nameLabel { get { return _layout.nameLabel; } }

    /// <summary>
    /// 蒙版底板
    /// </summary>
    public UISprite foregroundSprite { get { return _layout.foregroundSprite; } }

    void Awake() {

        Vector3 pos = nameLabel.transform.localPosition;
    }

    public void UpdateContent(string icon, string name, int grade,int type)
    {
        // Only type 1 uses icon and grade; other types ignore both.
        if (type == 1)
        {

            iconSprite.spriteName = icon;
            nameLabel.text = name;
            foregroundSprite.spriteName = "bk_zhuangbei_01";
            foregroundSprite.color = ItemManager.instance.GetGradeColor( grade);
        }
        else {
           
            foregroundSprite.gameObject.SetActive(false);
            iconSprite.spriteName = "Attack01";
            nameLabel.text = name;
        }

       

    }

}
