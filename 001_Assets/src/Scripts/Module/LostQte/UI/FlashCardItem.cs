/*
 * Shows one card icon in a list that supplies the card id through data. Every assignment refreshes
 * the sprite from the card's template iconId. Clicking the item sends UPDATE_FLASH_CARD_PANEL with
 * its id, and the buy-effect object is switched on and off by ShowBuyCardFx and HideBuyCardFx.
 */
using UnityEngine;
using PureMVC.Patterns;
using PureMVC.Interfaces;
using Basic;
public class FlashCardItem : MonoBehaviour, IAsynPhalanxItem<int>
{
    private Layout_FlashCardItem _mLayout;
    private Layout_FlashCardItem _layout
    {
        get
        {
            if (_mLayout == null)
            {
                _mLayout = GetComponent<Layout_FlashCardItem>();
            }

            return _mLayout;
        }
    }
    public UISprite icon
    {
        get { return _layout.icon; }
    }

    public GameObject FlashCardFx
    {
        get { return _layout.FlashCardFx; }
    }

    public GameObject showBuyCardFx
    {
        get { return _layout.showBuyCardFx; }
    }
    private int _data;
    public int data
    {
        get
        {
            return _data;
        }
        set
        {
            // The refresh below runs on every assignment, so setting the same id again still
            // updates the icon from the template.
            if (_data != value)
            {
                _data = value;
            }
            UpdateFlashCardItem(_data);
        }
    }

    private LostQteProxy proxy
    {
        get { return Facade.Instance.RetrieveProxy(LostQteProxy.NAME) as LostQteProxy; }
    }

    void Start()
    {
        // The click listener is attached in Start, so a click before the first frame is not
        // handled.
        Pool.GetComponent<UIEventListener>(gameObject).onClick += _onClickFlashCard;
    }

    void _onClickFlashCard(GameObject go)
    {
        Facade.Instance.SendNotification(LostQteNotes.UPDATE_FLASH_CARD_PANEL, _data);
    }
    void Destory()
    {
        Pool.GetComponent<UIEventListener>(gameObject).onClick -= _onClickFlashCard;
    }
    private void UpdateFlashCardItem(int cardId)
    {    
        // This requires a flash-card template with this id, since GetCardNameByCardId throws when
        // none exists.
        icon.spriteName = proxy.GetCardNameByCardId(cardId);

    }

    public void ShowBuyCardFx()
    {
        showBuyCardFx.gameObject.SetActive(true);
    }

    public void HideBuyCardFx()
    {
        showBuyCardFx.gameObject.SetActive(false);
    }

}
