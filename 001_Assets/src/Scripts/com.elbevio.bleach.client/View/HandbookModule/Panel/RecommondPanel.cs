/*
 * A popup that shows the recommended heroes of one category at a time, chosen by three title tabs,
 * in a centred list with left and right arrows. _Init finds the children, hooks up listeners,
 * highlights the first tab and builds the list for recommondType 1. A tab click sets recommondType
 * to the tab index plus 1 and rebuilds the list. _centerIndex tracks the centred item, and
 * ShowBtnLeftOrRight hides the arrow at either end. Back only sends the hide notification; the
 * mediator then recycles the panel.
 */
using System.Collections.Generic;
using UnityEngine;
using PureMVC.Patterns;
using Basic.Managers;

public class RecommondPanel : Panel
{
	private AsynPhalanx phxContent;
	private List<UIButton> btnTitles = new List<UIButton>();
	private UIButton btnBack;
	private UIButton btnLeft;
	private UIButton btnRight;
	
	/// <summary>
	/// The category passed to TPLManager. It starts at 1, which matches tab 0.
	/// </summary>
	private byte recommondType = 1;
	private UICenterOnChild _uiCenterOnChild;
	
	private string normalSprite = "bj_pindao_fenye_01";
	private string selectSprite = "bj_pindao_fenye_02";
	
	private int _centerIndex;
	
	protected override void _Init()
	{
		_InitReference();	
		_InitListener();

		_SetBtnTitleHighLight(0);

		_UpdateContent();
	}
	
	protected override void _PreStart()
	{
		isPopup = true;
		hasMask = true;	
	}
	
	private void _InitReference()
	{
		UIButton[] btnArray = GetComponentsInChildren<UIButton>(true);
		btnBack = UIUtil.GetComponentByName<UIButton>(btnArray, "btnBack");
		btnLeft = UIUtil.GetComponentByName<UIButton>(btnArray, "btnLeft");
		btnRight = UIUtil.GetComponentByName<UIButton>(btnArray, "btnRight");
		
		// Three tabs named btnTitle0 to btnTitle2 are expected, and each one's position in
		// btnTitles is its tab index.
		for ( int i = 0; i < 3; ++i )
		{
			UIButton btn = UIUtil.GetComponentByName<UIButton>(btnArray, "btnTitle" + i);
			btnTitles.Add(btn);
		}
		
		AsynPhalanx[] asynPhx = GetComponentsInChildren<AsynPhalanx>(true);
		phxContent = UIUtil.GetComponentByName<AsynPhalanx>(asynPhx, "Child");
		_uiCenterOnChild = phxContent.GetComponent<UICenterOnChild>();
		
		_uiCenterOnChild.onMoveFinished += onMoveFinshed;
	}
	
	private void onMoveFinshed()
	{
		// After a drag settles, the centred object's position in the list becomes _centerIndex,
		// and an object that is not found falls back to 0.
		_centerIndex = phxContent.items.FindIndex(item => item == _uiCenterOnChild.centeredObject);
		if ( _centerIndex == -1 ) _centerIndex = 0;
		
		ShowBtnLeftOrRight(_centerIndex);
	}
	
	private void _InitListener()
	{
		for ( int i = 0; i < btnTitles.Count; ++i )
		{
			Pool.GetComponent<UIEventListener>(btnTitles[i]).onClick += _OnClickBtnTitle;
		}
		
		Pool.GetComponent<UIEventListener>(btnBack).onClick += _OnClickBack;
		Pool.GetComponent<UIEventListener>(btnLeft).onClick += _OnClickLeft;
		Pool.GetComponent<UIEventListener>(btnRight).onClick += _OnClickRight;
	}
	
	private void _OnClickRight(GameObject go)
	{	
		Audio.PlayClickOk();
		
		_centerIndex = phxContent.items.FindIndex(item => item == _uiCenterOnChild.centeredObject);
		if ( _centerIndex == -1 ) _centerIndex = 0;
		
		++_centerIndex;
		// The right arrow stops at Count - 2. For example, with 5 items centred at 3, a click
		// gives 4, which is clamped back to 3.
		if ( _centerIndex > phxContent.items.Count - 2 ) _centerIndex = phxContent.items.Count - 2;
		if ( phxContent.items.Count > _centerIndex ) _uiCenterOnChild.CenterOn(phxContent.items[_centerIndex].transform);

		ShowBtnLeftOrRight(_centerIndex);
	}

	private void _OnClickLeft(GameObject go)
	{
		Audio.PlayClickOk();
		
		_centerIndex = phxContent.items.FindIndex(item => item == _uiCenterOnChild.centeredObject);

		// No fallback is needed on the left: an unfound -1 decrements to -2 and then clamps to 0.
		--_centerIndex;
		if ( _centerIndex < 0 ) _centerIndex = 0;
		if ( phxContent.items.Count > _centerIndex ) _uiCenterOnChild.CenterOn(phxContent.items[_centerIndex].transform);
		
		ShowBtnLeftOrRight(_centerIndex);
	}
	
	private void ShowBtnLeftOrRight(int index)
	{
		// Arrows appear only when there are more than two items. Index 0 hides the left arrow,
		// Count - 2 hides the right arrow, and any index between shows both. For example, 4 items
		// at index 2 shows only the left arrow.
		if(phxContent.items.Count > 2)
		{
			if(index == 0)
			{
				btnLeft.gameObject.SetActive(false);
				btnRight.gameObject.SetActive(true);
			}
			else if(index == phxContent.items.Count - 2)
			{
				btnLeft.gameObject.SetActive(true);
				btnRight.gameObject.SetActive(false);
			}
			else
			{
				btnLeft.gameObject.SetActive(true);
				btnRight.gameObject.SetActive(true);
			}
		}
		else
		{
			btnLeft.gameObject.SetActive(false);
			btnRight.gameObject.SetActive(false);
		}
	}

	private void _OnClickBack(GameObject go)
	{
		Facade.Instance.SendNotification(HandbookNotes.HIDE_HERO_RECONMMONDPANEL);
	}
	
	/// <summary>
	/// Removes the same handlers that _InitListener added to the buttons' listener components.
	/// </summary>
	protected override void _Dispose()
	{
		for ( int i = 0; i < btnTitles.Count; ++i )
		{
			Pool.GetComponent<UIEventListener>(btnTitles[i]).onClick -= _OnClickBtnTitle;
		}
		
		Pool.GetComponent<UIEventListener>(btnBack).onClick -= _OnClickBack;
		Pool.GetComponent<UIEventListener>(btnLeft).onClick -= _OnClickLeft;
		Pool.GetComponent<UIEventListener>(btnRight).onClick -= _OnClickRight;
	}

	private void _OnClickBtnTitle(GameObject go)
	{
		Audio.PlayClickOk();
		
		// The clicked button's position in btnTitles is the tab index, so index 1 becomes
		// recommondType 2.
		int index = btnTitles.FindIndex(it => it == go.GetComponent<UIButton>());
		_SetBtnTitleHighLight(index);
		
		recommondType = (byte)(index + 1);
		
		_UpdateContent();
	}

	/// <summary>
	/// The chosen tab uses the select sprite for all three button states and its Background child,
	/// and every other tab uses the normal sprite.
	/// </summary>
	private void _SetBtnTitleHighLight(int index)
	{
		for ( int i = 0; i < btnTitles.Count; ++i )
		{
			UISprite titleBg = UIUtil.GetChildByName<UISprite>(btnTitles[i].gameObject, "Background");
			if ( i == index )
			{
				btnTitles[i].normalSprite = selectSprite;
				btnTitles[i].pressedSprite = selectSprite;
				btnTitles[i].hoverSprite = selectSprite;
				titleBg.spriteName = selectSprite;
			}
			else
			{
				btnTitles[i].normalSprite = normalSprite;
				btnTitles[i].pressedSprite = normalSprite;
				btnTitles[i].hoverSprite = normalSprite;
				titleBg.spriteName = normalSprite;
			}
		}
	}
	
	private void _UpdateContent()
	{
		RecommodHeroTplItem[] heroDatas = TPLManager.instance.GetRecommondHeroByType(recommondType);
		// When there is no data for the type, the previous list stays as it is; otherwise the list
		// is rebuilt and recentred on its first item.
		if ( heroDatas != null )
		{
			phxContent.Build<RecommondItem, RecommodHeroTplItem>(1, heroDatas.Length, heroDatas);
			
			_centerIndex = 0;
			_uiCenterOnChild.CenterOn(phxContent.items[_centerIndex].transform);
	
			ShowBtnLeftOrRight(_centerIndex);
		}
	}
}
