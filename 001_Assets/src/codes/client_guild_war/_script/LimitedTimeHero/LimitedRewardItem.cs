/*
 * Draws one row of a reward ranking list from a LimitedRankingTplItem. Assigning data redraws the
 * row: a sprite for ranks 1 to 3 or the plain number otherwise, then up to two reward slots with
 * their counts. Each redraw first hides both slots, so a reused row never keeps rewards from
 * earlier data.
 */
using UnityEngine;
using Basic.Managers; 
using Basic.Managers.Helper;

public class LimitedRewardItem : MonoBehaviour,IAsynPhalanxItem <LimitedRankingTplItem> {

	private Layout_LimitedRewardItem _mLayout;
	private Layout_LimitedRewardItem _layout 
	{
		get 
		{
			if (_mLayout == null) 
			{
				_mLayout = GetComponent<Layout_LimitedRewardItem>();
			}
			return _mLayout;
		}
	}

	private UISprite imgSpBest
	{
		get{return _layout.imgSpBest;}
	}

	private UILabel txtRank
	{
		get{return _layout.txtRank;}
	}

	private GameObject reward1
	{
		get{return _layout.reward1;}
	}

	private GameObject reward2
	{
		get{return _layout.reward2;}
	}

	private UILabel rewardNum1
	{
		get{return _layout.rewardNum1;}
	}

	private UILabel rewardNum2
	{
		get{return _layout.rewardNum2;}
	}

	
	#region item
	private LimitedRankingTplItem _data;

	/// <summary>
	/// Any non-null value redraws, even the one already held. Assigning null stores null but skips
	/// _UpdateItem, so the row keeps its last drawn state.
	/// </summary>
	public LimitedRankingTplItem data 
	{ 
		get
		{
			return _data; 
		}
		set 
		{
			if(value != _data)
			{
				_data = value;
			}	
			if(_data != null)
			{
				_UpdateItem();
			}
		}
	}
	#endregion
	
	void Start () 
	{
	}
	
	void _UpdateItem()
	{
		// A rank of 0 or below takes the else branch but matches no case, so the sprite keeps
		// whatever name it had before.
		if(this.data.ranking > 3)
		{
			this.imgSpBest.gameObject.SetActive(false);
			this.txtRank.gameObject.SetActive(true);
			this.txtRank.text = this.data.ranking.ToString();
		}
		else
		{
			this.imgSpBest.gameObject.SetActive(true);
			this.txtRank.gameObject.SetActive(false);

			switch (this.data.ranking)
			{
				case 1:
					this.imgSpBest.spriteName = "pt_cheng_1";
					break;

				case 2:
					this.imgSpBest.spriteName = "pt_cheng_2";
					break;

				case 3:
					this.imgSpBest.spriteName = "pt_cheng_3";
					break;
			}

		}

		this.reward1.SetActive(false);
		this.rewardNum1.gameObject.SetActive(false);

		this.reward2.SetActive(false);
		this.rewardNum2.gameObject.SetActive(false);

		if(this.data.goodsSpecs.Length >= 1)
		{
						
			this.reward1.SetActive(true);
			this.rewardNum1.gameObject.SetActive(true);
			NewActivityRewardItem item1 = Pool.GetComponent<NewActivityRewardItem>(this.reward1);	
			item1.UpdateContent(this.data.goodsSpecs[0]);
			// Counts from 100000 up are shown divided by 1000 with a k suffix, e.g. 250000 becomes
			// 250k.
			if(this.data.goodsSpecs[0].num < 100000)
			{
				this.rewardNum1.text = this.data.goodsSpecs[0].num.ToString();
			}
			else
			{
				this.rewardNum1.text = (this.data.goodsSpecs[0].num/1000).ToString() + "k";
			}

		}

		// The second slot fills only when there are exactly two specs; with three or more it stays
		// hidden.
		if(this.data.goodsSpecs.Length == 2)
		{
						
			this.reward2.SetActive(true);
			this.rewardNum2.gameObject.SetActive(true);
			NewActivityRewardItem item2 = Pool.GetComponent<NewActivityRewardItem>(this.reward2);	
			item2.UpdateContent(this.data.goodsSpecs[1]);
			if(this.data.goodsSpecs[1].num < 100000)
			{
				this.rewardNum2.text = this.data.goodsSpecs[1].num.ToString();
			}
			else
			{
				this.rewardNum2.text = (this.data.goodsSpecs[1].num/1000).ToString() + "k";
			}
		
		}

	}


}
