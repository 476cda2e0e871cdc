/*
 * Panel showing a hero's icon, name, owned fragment count and a list of route entries for a goods
 * id. Reset looks up the goods entity and acts only when it exists. It fills the header from the
 * hero record found by the same id and fills one Pathitem per dungeon value. The back button
 * returns the panel to the pool.
 */
using Basic.Managers;
using PureMVC.Interfaces;
using PureMVC.Patterns;
using UnityEngine;using JsonFx.Json;

public class PathPanel : Panel {

    private Layout_PathPanel _mLayout;

    private Layout_PathPanel _layout
    {
        get
        {
            if (_mLayout == null)
            {
                _mLayout = GetComponent<Layout_PathPanel>();
            }

            return _mLayout;
        }
    }

    public Phalanx item {
        get {
            return _layout.item;
        }
    }

    public UIButton backBtn
    {
        get { return _layout.backBtn; }
    }

    public UILabel name
    {
        get { return _layout.name; }
    }

    public UISprite icon
    {
        get { return _layout.icon; }
    }

    public UILabel sum
    {
        get { return _layout.sum; }
    }


    protected override void _Init()
    {
        Pool.GetComponent<UIEventListener>(backBtn).onClick += _OnClickBack;
    }

    protected override void _Dispose()
    {
        base._Dispose();
    }

    //重置英雄的基本信息和路线循环器里面的内容
    public void Reset(int id) {
        GoodsEntity ge = ItemManager.instance.GetGoodsEntity(id);

        if (ge!=null)
        {
            //设置Icon
            icon.spriteName = HeroManager.instance.GetUnHeroByPetid(id).icon;
            //设置英雄名称
            name.text = HeroManager.instance.GetUnHeroByPetid(id).name;
            //已拥有碎片
            sum.text = OTManager.Get("has_item_count_des",
                    new string[] { ge.event_value.ToString(), HeroManager.instance.GetUnHeroByPetid(id).needSoulStone[0].ToString() });
            // The list is sized to the dungeon array. For example, 3 entries give Reset(3, 1, 3)
            // and three UpdateItem calls.
            int count = ge.dungeon.Length;
            //设置路线物体
            item.Reset(count, 1, count);

            for (int i = 0; i < count; i++)
            {
                Pathitem pi = Pool.GetComponent<Pathitem>(item.items[i]);
                pi.UpdateItem(ge.dungeon[i]);//战役渲染
            }


        }
    }

    //点击回退按钮按钮
    private void _OnClickBack(GameObject go)
    {
        Pool.Recycle(this.gameObject);
    }
}
