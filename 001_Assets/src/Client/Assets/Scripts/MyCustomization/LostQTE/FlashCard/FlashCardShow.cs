/*
 * Lays out a row of flash cards and animates which one is in front. InitFlashCardShow binds each
 * card object to a template row from the proxy. A click, or UpdateFlashCard, moves one card
 * forward with its effect on, while the cards before it move right and those after it move left.
 * UpdateFlashCard picks that card from the current day count and, before the target day, grays
 * every card except that one.
 */
using UnityEngine;
using System.Collections.Generic;

public class FlashCardShow : MonoBehaviour
{
    #region UIComponent
    private Layout_FlashCardShow _mLayout;
    private Layout_FlashCardShow _layout
    {
        get
        {
            if (_mLayout == null)
            {
                _mLayout = GetComponent<Layout_FlashCardShow>();
            }
            return _mLayout;
        }
    }

    public List<GameObject> cardList { get { return _layout.cardList; } }
    #endregion


    private LostQteProxy proxy
    {
        get { return PureMVC.Patterns.Facade.Instance.RetrieveProxy(LostQteProxy.NAME) as LostQteProxy; }
    }

    void Awake()
    {
        for (int i = 0; i < cardList.Count; i++)
        {
            // Every card shares one click handler, which tells the cards apart by their GameObject
            // names.
            Pool.GetComponent<UIEventListener>(cardList[i]).onClick += OnClickFlashCard;
        }
    }

    /// <summary>
    /// 点击开包
    /// </summary>
    private void OnClickFlashCard(GameObject go)
    {
        go.GetComponent<FlashCard>().StartMoveToForward();
        // Each card's GameObject name must be the integer index of its position in cardList;
        // int.Parse throws on any other name.
        int flashCardNum = int.Parse(go.gameObject.name);
        cardList[flashCardNum].GetComponent<FlashCard>().flashCardFx.gameObject.SetActive(true);
        _RotateOtherCards(flashCardNum);
    }

    /// <summary>
    /// 旋转其他卡片
    /// </summary>
    /// <param name="showPanelNum"></param>
    private void _RotateOtherCards(int showPanelNum)
    {
        // 如果点击的是最后一张，就不用旋转其他卡片
        if (showPanelNum < cardList.Count - 1)
        {
            // With 5 cards and index 2, cards 3 and 4 move left and cards 0 and 1 move right, and
            // all four have their effect turned off.
            for (int i = showPanelNum; i < cardList.Count - 1; i++)
            {
                cardList[i + 1].GetComponent<FlashCard>().StartMoveToLeft();
                cardList[i + 1].GetComponent<FlashCard>().flashCardFx.gameObject.SetActive(false);
            }
        }

        for (int i = 0; i < showPanelNum; i++)
        {
            cardList[i].GetComponent<FlashCard>().StartMoveToRight();
            cardList[i].GetComponent<FlashCard>().flashCardFx.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// 初始化闪卡展示
    /// </summary>
    public void InitFlashCardShow()
    {
        for (int i = 0; i < cardList.Count; i++)
        {
            int index = 0;
            if (proxy.IsLargerThanTargetDays() || proxy.IsEqualToTargetDays())
            {
                // At or past the target day the cards read template rows shifted by 5, so with 5
                // cards they use rows 5 to 9 instead of 0 to 4; FlashCardTplItems must then hold
                // at least Count plus 5 rows.
                index = 5;
            }
            cardList[i].GetComponent<FlashCard>().cardId = proxy.FlashCardTplItems[i + index].id;
            cardList[i].GetComponent<UITexture>().mainTexture = Resourcer.Get<Texture>("HEROCARD", proxy.FlashCardTplItems[i + index].iconId);
        }
    }

    /// <summary>
    /// 更新闪卡
    /// </summary>
    public void UpdateFlashCard()
    {
        int flashCardNum = QTEManager.Instance.getFlashCardDaysDown.day;
        // Maps the day count to a card index: day 3 gives 2, day 8 becomes 3 and then 2, day 6
        // becomes 1 and then 0, and day 0 stays 0.
        flashCardNum = flashCardNum < 6 ? flashCardNum : flashCardNum - 5;
        if (flashCardNum > 0)
        {
            flashCardNum = flashCardNum - 1;
        }

        // A negative day count is left below zero and skips all card movement.
        if (flashCardNum >= 0)
        {
            Pool.GetComponent<FlashCard>(cardList[flashCardNum]).StartMoveToForward();
            Pool.GetComponent<FlashCard>(cardList[flashCardNum]).flashCardFx.gameObject.SetActive(true);
            _RotateOtherCards(flashCardNum);

            if (proxy.IsLessThanTargetDays())
            {
                _SetCardColorGray(flashCardNum);
            }
            else
            {
                _ReSetCardColor();
            }
        }
    }

    /// <summary>
    /// 开启天数内闪卡
    /// </summary>
    /// <param name="num"></param>
    private void _SetCardColorGray(int num)
    {
        // The card for the current day stays in full color, and every card on either side of it is
        // grayed.
        cardList[num].GetComponent<UITexture>().color = Color.white;
        if (num < cardList.Count - 1)
        {
            for (int i = num; i < cardList.Count - 1; i++)
            {
                cardList[i + 1].GetComponent<UITexture>().color = UIUtil.GrayColor;
            }
        }

        for (int i = 0; i < num; i++)
        {
            cardList[i].GetComponent<UITexture>().color = UIUtil.GrayColor;
        }
    }

    private void _ReSetCardColor()
    {
        for (int i = 0; i < cardList.Count; i++)
        {
            // At or past the target day no card is grayed.
            cardList[i].GetComponent<UITexture>().color = Color.white;
        }
    }
}
