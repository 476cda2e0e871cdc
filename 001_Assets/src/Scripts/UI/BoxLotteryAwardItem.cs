/*
 * One reward cell of the box lottery. Awake resolves the child parts by name, so
 * UpdateBoxLotteryAwardItem must not run before Awake. Passing null, which is the default, hides
 * the reward group and shows only the highlight background. Passing an item hides the background
 * and shows the reward group with its count and sprites. This lets the same cell act as an empty
 * slot or a won reward.
 */
using UnityEngine;

public class BoxLotteryAwardItem : MonoBehaviour 
{

    private UILabel _txtCount;          //中奖素材数量
    private UISprite _imgIcon;          //路线物体素材
    private UISprite _imgGrade;         //物体等级边框
    private UISprite _imgPart;          //碎片
    private GameObject _goBg;            //选中光效
    private GameObject _goAwardParent;   //中奖的物体父对象
	
    private void Awake()
    {
        _InitReference();
    }

    private void _InitReference()
    {
        _goAwardParent = UIUtil.GetChildByName<Transform>(gameObject, "awardItem", true).gameObject;
        _goBg = UIUtil.GetChildByName<Transform>(gameObject, "Bg", true).gameObject;
        _txtCount = UIUtil.GetChildByName<UILabel>(gameObject, "txtCount", true);
        _imgIcon = UIUtil.GetChildByName<UISprite>(gameObject, "imgIcon", true);
        _imgGrade = UIUtil.GetChildByName<UISprite>(gameObject, "imgGrade", true);
        _imgPart = UIUtil.GetChildByName<UISprite>(gameObject, "imgPart", true);
    }

    public void UpdateBoxLotteryAwardItem(ItemGoods item = null)
    {
        if (item == null)
        {
            _goAwardParent.SetActive(false);
            _goBg.SetActive(true);
        }
        else
        {
           
            _goBg.gameObject.SetActive(false);
            _goAwardParent.SetActive(true);
            _txtCount.text = item.num.ToString();
            UIUtil.SetItemSprite(_imgIcon, _imgGrade, _imgPart, item.goodsEntity);
        }
    }
}
