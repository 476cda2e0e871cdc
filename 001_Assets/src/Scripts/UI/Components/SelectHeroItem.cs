/*
 * Represents one hero entry in the selection grid. Assigning data shows the hero's photo and
 * remembers its template id. Clicking the item sends that id with the Select_Hero state to the
 * enchanting panel, then hides the selection panel. The click handler is attached in OnEnable and
 * detached in OnDisable, so it follows the object's active state.
 */
using UnityEngine;
using PureMVC.Patterns;

public class SelectHeroItem : MonoBehaviour, IAsynPhalanxItem<HeroData>
{
    #region Layout
    private Layout_SelectHeroItem _mLayout;
    private Layout_SelectHeroItem _layout
    {
        get
        {
            if (_mLayout == null)
            {
                _mLayout = GetComponent<Layout_SelectHeroItem>();
            }
            return _mLayout;
        }
    }

    public GameObject goHeroIcon
    {
        get
        {
            return _layout.goHeroIcon;
        }
    }
    #endregion

    #region Properting

    private HeroPhoto _heroPhoto;
    public HeroPhoto heroPhoto
    {
        get
        {
            if (_heroPhoto == null)
            {
                // The HeroPhoto is fetched through Pool once, then cached.
                _heroPhoto = Pool.GetComponent<HeroPhoto>(_layout.heroPhoto);
            }
            return _heroPhoto;
        }
    }

    /// <summary>
    /// This stays 0 until data is set, so a click before that sends 0 as the template id.
    /// </summary>
    private int _heroTplId;

    private HeroData _data;
    public HeroData data
    {
        get
        {
            return _data;
        }
        // Every non-null assignment refreshes the display, even when the same hero is assigned
        // again; assigning null keeps the old display.
        set
        {
            if (_data != value)
            {
                _data = value;
            }
            if (_data != null)
            {
                UpdateSelectHeroItem(_data);
            }
        }
    }
    #endregion

    private void OnEnable()
    {
        Pool.GetComponent<UIEventListener>(gameObject).onClick += _OnHeroIcon;
    }

    private void OnDisable()
    {
        Pool.GetComponent<UIEventListener>(gameObject).onClick -= _OnHeroIcon;
    }
    #region Event

    void _OnHeroIcon(GameObject go)
    {
        // The body is an object array holding the state first and the template id second.
        Facade.Instance.SendNotification(EnchantingNote.UPDATE_ENCHANTING_PANEL, new object[] { EnchantingPanel.EnchantState.Select_Hero, _heroTplId });
        Facade.Instance.SendNotification(EnchantingNote.HIDE_ENCHATING_SELECT_HERO_PANEL);
    }

    #endregion
    public void UpdateSelectHeroItem(HeroData heroData)
    {
        _heroTplId = heroData.dynamicData.tplID;

        heroPhoto.UpdateContent(heroData);
    }
}
