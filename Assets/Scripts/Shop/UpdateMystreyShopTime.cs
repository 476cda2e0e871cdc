using UnityEngine;

// the component the super shop panels keep on their root for the open time of their shop
public class UpdateMystreyShopTime : MonoBehaviour
{
    public ShopCommodity.ShopType shopType;

    public void Init(ShopCommodity.ShopType type)
    {
        shopType = type;
    }
}
