using System;
using System.Collections.Generic;
using Basic.Managers;

// Store product ids of the shop items, by shop id (product id table).
public class ShopProductIdManager
{
    private static ShopProductIdManager _instance = new ShopProductIdManager();
    public static ShopProductIdManager instance { get { return _instance; } }

    private readonly Dictionary<int, ProductIdTplItem> _items = new Dictionary<int, ProductIdTplItem>();

    public void Init()
    {
        _items.Clear();
        var items = TPLManager.instance.productIdTplItems;
        if (items != null)
            foreach (var it in items) _items[it.shopId] = it;
    }
}
