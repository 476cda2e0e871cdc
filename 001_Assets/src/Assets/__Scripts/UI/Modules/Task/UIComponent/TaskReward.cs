/*
 * Draws one task reward as an icon, frame, stone sprite and "xN" count label, finding each child
 * widget by name on first use. UpdateContent fills these from the goods entity for a GoodsSpec and
 * returns the same component so the caller can read its width. The overload that takes a task id
 * adds 10 to the displayed count for stamina tasks when _isCrossLogin reports that the last login
 * and the current login differ between mobile and non-mobile ways.
 */
using UnityEngine;
using NetProtocol;
using Basic.Managers;

public class TaskReward : MonoBehaviour
{
	private UISprite _imgIcon;
	private UISprite _imgFrame;
    private UISprite _imgStone;
	private UILabel _txtNum;

	public UISprite imgIcon { get {
			if(null == _imgIcon)
			{
				_imgIcon = UIUtil.GetChildByName<UISprite>(gameObject, "Iconaward");
			}
			return _imgIcon;
		} }
	public UISprite imgFrame { get {
			if(null == _imgFrame)
			{
                _imgFrame = UIUtil.GetChildByName<UISprite>(gameObject, "fram");
			}
			return _imgFrame;
		} }
    public UISprite imgStone
    {
        get
        {
            if (null == _imgStone)
            {
                _imgStone = UIUtil.GetChildByName<UISprite>(gameObject, "ston");
            }
            return _imgStone;
        }
    }
	public UILabel txtNum { get {
			if(null == _txtNum)
			{
				_txtNum = UIUtil.GetChildByName<UILabel>(gameObject, "txt");
			}
			return _txtNum;
		} }

	/// <summary>
	/// Horizontal space the reward takes, frame plus label plus a 5-unit gap; Taskitems uses it to
	/// place the next reward.
	/// </summary>
	public float width {get{return imgFrame.width + txtNum.width + 5f;}}
	public TaskReward UpdateContent(GoodsSpec rewards)
	{
        GoodsEntity goodsEntity = ItemManager.instance.GetGoodsEntity(rewards.goodsId);
        UIUtil.SetItemSprite(imgIcon, imgFrame, imgStone, goodsEntity, true);
		txtNum.text = "x"+rewards.num.ToString();
		return this;
	}

    public TaskReward UpdateContent(GoodsSpec rewards,int taskId)
    {
        GoodsEntity goodsEntity = ItemManager.instance.GetGoodsEntity(rewards.goodsId);
        UIUtil.SetItemSprite(imgIcon, imgFrame, imgStone, goodsEntity, true);
        if (TaskManager.instance.STAMINA_TASK.Contains(taskId) && _isCrossLogin())
        {
            // Only the displayed number changes; rewards.num is left as is. Example: num 20 shows
            // "x30".
            txtNum.text = "x" + (rewards.num + 10).ToString();
        }
        else
        {
            txtNum.text = "x"+rewards.num.ToString();
        }
        return this;
    }

    /// <summary>
    /// Returns false when the last login was as a visitor, or when the last and current logins are
    /// both mobile ways or both not. Only a mobile/non-mobile mismatch returns true; a current
    /// visitor login counts as non-mobile.
    /// </summary>
    private bool _isCrossLogin()
    {
        if (TaskManager.instance.lastLoginWay == LoginWay.VISITOR)
        {
            return false;
        }
        else
        {
            if (_isMobileLogin(TaskManager.instance.lastLoginWay) && _isMobileLogin((LoginWay)GameConfig.LOGINWAY))
            {//both mobile
                return false;
            }
            else if (!_isMobileLogin(TaskManager.instance.lastLoginWay) && !_isMobileLogin((LoginWay)GameConfig.LOGINWAY))
            {//both pc
                return false;
            }
            else
            {
                return true;
            }
        }
    }

    private bool _isMobileLogin(LoginWay loginWay)
    {
        // Only MOBILE_NAME and MOBILE_QUICK count as mobile.
        return loginWay == LoginWay.MOBILE_NAME || loginWay == LoginWay.MOBILE_QUICK;
    }
}
