/*
 * Cell in the lottery route loop. References are resolved by child name on the first
 * UpdateBoxLotteryItems call, guarded by _isInit. That call then sets the marker visibility,
 * uniform scale, count and sprites. UpdateBoxLotteryItemsState toggles only the marker, so it
 * needs an earlier UpdateBoxLotteryItems call to have set up the references.
 */
using UnityEngine;

/// <summary>
/// 路线循环器里面的物体
/// </summary>
[RequireComponent(typeof(Layout_BoxLotteryItems))]
public class BoxLotteryItems : MonoBehaviour {

    private Layout_BoxLotteryItems _mLayout;
    public UILabel _txtNum;
    public UISprite _imgFrame;
    public UISprite _imgIcon;
    public UISprite _imgPart;
    public UISprite _imgNonius;
    private bool _isInit;

    private Layout_BoxLotteryItems _layout
    {
        get
        {
            if (_mLayout == null)
            {
                _mLayout = GetComponent<Layout_BoxLotteryItems>();
            }

            return _mLayout;
        }
    }
	
    private void _InitReference()
    {
        // The flag is set before the lookups, so they run at most once.
        _isInit = true;
        _txtNum = UIUtil.GetChildByName<UILabel>(gameObject, "txtCount");
        _imgIcon = UIUtil.GetChildByName<UISprite>(gameObject, "imgIcon");
        _imgFrame = UIUtil.GetChildByName<UISprite>(gameObject, "imgGrade");
        _imgPart = UIUtil.GetChildByName<UISprite>(gameObject, "imgPart");
        _imgNonius = UIUtil.GetChildByName<UISprite>(gameObject, "imgNonius");
    }

    public void UpdateBoxLotteryItems(ItemGoods good ,float scale,bool showImgNonius)
    {
        if (!_isInit)
        {
            _InitReference();
        }
        _imgNonius.enabled = showImgNonius;
        // Scale is applied equally on all axes, e.g. 1.2 gives (1.2, 1.2, 1.2).
        gameObject.transform.localScale = Vector3.one * scale;
        _txtNum.text = good.num.ToString();
        UIUtil.SetItemSprite(_imgIcon, _imgFrame, _imgPart, good.goodsEntity);

    }

    public void UpdateBoxLotteryItemsState(bool isEnable)
    {
        _imgNonius.enabled = isEnable;
    }


}
