/*
 * Soul box result panel. _Init lays out slots in a PhalanxBox and pushes the middle two apart by
 * fOffset. A highlight then steps around the slots every 0.1 seconds until fRotationTime has
 * passed. The Again and Enter buttons both play the close sound and send HIDE_SOULBOX. All sizes,
 * timings and controls come from Layout_SoulBoxPanel.
 */
using PureMVC.Patterns;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class SoulBoxPanel : Panel
{
    private Layout_SoulBoxPanel _mLayout;
    private Layout_SoulBoxPanel _layout
    {
        get 
        {
            if(_mLayout == null)
            {
                _mLayout = GetComponent<Layout_SoulBoxPanel>();
            }
            return _mLayout;
        }
    }
    /// <summary>
    /// Rebuilt on every UpdateSoulBox call; its order is the order of the PhalanxBox items.
    /// </summary>
    private List<LotteryGoodsItem> _lotteryGoodsItemList = new List<LotteryGoodsItem>();
    /// <summary>
    /// 装载对象的位置
    /// </summary>
    public PhalanxBox phalanxBox
    {
        get {
            return _layout.phalanxBox;
        }
    }
    ///<summary>
    ///再抽按钮
    ///</summary>
    ///
    public UIButton btnAgain
    {
        get 
        {
            return _layout.btnAgain;
        }
    }
    ///<summary>
    ///确定按钮
    ///</summary>
    ///
    public UIButton btnEnter
    {
        get 
        {
            return _layout.btnEnter;
        }
    }
    /// <summary>
    /// 所有的按钮的父类对象
    /// </summary>
    public GameObject m_objAllButton
    {
        get {
            return _layout.m_objAllButton;
        }
    }
    /// <summary>
    /// 初始化对象坐标的点
    /// </summary>
    public Vector2 vec2InitPosition
    {
        get 
        {
            return _layout.vec2InitPosition;
        }
    }
    /// <summary>
    /// 对象的偏离量
    /// </summary>
    public Vector2 vec2Spacing
    {
        get 
        {
            return _layout.vec2Spacing;
        }
    }
    /// <summary>
    /// The offset.
    /// </summary>
    public float fOffset
    {
        get {
            return _layout.fOffset;
        }
    }
    /// <summary>
    /// 飞起的时间
    /// </summary>
    public float fRotationTime
    {
        get {
            return _layout.fRotationTime;
        }
    }
    #region 实现代码
    protected override void _Init()
    {
        // Items 2 and 3 are indexed next, so this layout must give at least four items.
        phalanxBox.Reset(3,2,6);
        Vector3 vec3 = new Vector3(fOffset,0,0);
        // Moves slot 2 left and slot 3 right by fOffset, widening the gap in the middle.
        phalanxBox.items[2].transform.localPosition -= vec3;
        phalanxBox.items[3].transform.localPosition += vec3;
        UpdateSoulBox();

        Pool.GetComponent<UIEventListener>(btnEnter).onClick += _OnClickEnter;
        Pool.GetComponent<UIEventListener>(btnAgain).onClick += _OnClickAgain;
    }
    void _OnClickAgain(GameObject go)
    {
        Audio.PlayClip("Close");
        Facade.Instance.SendNotification(LotteryNotes.HIDE_SOULBOX);
    }
    void _OnClickEnter(GameObject go)
    {
        Audio.PlayClip("Close");
        Facade.Instance.SendNotification(LotteryNotes.HIDE_SOULBOX);
    }
    /// <summary>
    /// 初始化物体的位置 
    /// </summary>
    public void UpdateSoulBox()
    {
        _lotteryGoodsItemList = new List<LotteryGoodsItem>();
        for(int i = 0,max = phalanxBox.items.Count; i < max; i ++)
        {
            var tempItem = Pool.GetComponent<LotteryGoodsItem>(phalanxBox.items[i]);
            // A missing component is logged, but the entry is still added, so list indices keep
            // matching slot indices.
            if(tempItem == null)
            {
                Log.Error("Lottery Goods Item no find !!!!!");
            }
            _lotteryGoodsItemList.Add(tempItem);
        }
        // Stopping first keeps repeated calls from running two highlight loops at once.
        StopCoroutine("StartMove");
        StartCoroutine("StartMove");
    }
    IEnumerator StartMove()
    {
        float rotationTime = 0;
        int index = 0;
        int maxNum = _lotteryGoodsItemList.Count;
        // maxNum > 0 guards the modulo below. The loop counts fixed 0.1 steps: fRotationTime 1.0
        // gives about 10 steps.
        while(rotationTime < fRotationTime && maxNum > 0)
        {
            _lotteryGoodsItemList[index].ShowEffect(false);
            // Wraps around the slots. The first step turns on index 1, not 0.
            index = (++index) % maxNum;
            _lotteryGoodsItemList[index].ShowEffect(true);
            // Time is counted in fixed 0.1 increments, not measured from real elapsed time.
            rotationTime += 0.1f;       
            yield return new WaitForSeconds(0.1f);

        }
    }
    protected override void _Dispose()
    {
        // Unhooks the handlers added in _Init.
        Pool.GetComponent<UIEventListener>(btnEnter).onClick -= _OnClickEnter;
        Pool.GetComponent<UIEventListener>(btnAgain).onClick -= _OnClickAgain;
    }
    #endregion
}
