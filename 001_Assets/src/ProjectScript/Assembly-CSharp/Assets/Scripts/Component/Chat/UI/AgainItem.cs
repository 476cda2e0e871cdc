/*
 * Item view that reads its widgets from a Layout_AgainItem on the same GameObject, looked up once
 * and cached. It shows a hero through a HeroPhoto component.
 */
using UnityEngine;

public class AgainItem : MonoBehaviour
{
    private Layout_AgainItem _mLayout;
    private Layout_AgainItem _layout
    {
        get
        {
            if (_mLayout == null)
            {
                _mLayout = GetComponent<Layout_AgainItem>();
            }
            return _mLayout;
        }
    }

    private Vector3 pos;

    public UISprite imgItem
    {
        get
        {
            return _layout.imgItem;
        }
    }



    public UILabel level
    {
        get
        {
            return _layout.level;
        }
    }

    public UISprite icon
    {
        get
        {
            return _layout.icon;
        }
    }

    public Phalanx ph
    {
        get
        {
            return _layout.ph;
        }
    }


    private HeroPhoto _heroPhoto;
    public HeroPhoto heroPhoto
    {
        get
        {
            if (_heroPhoto == null)
            {
                // Fetched through Pool.GetComponent on first access, then cached.
                _heroPhoto = Pool.GetComponent<HeroPhoto>(_layout.heroPhoto);
            }
            return _heroPhoto;
        }
    }

    void Awake()
    {
        // Runs on wake, so the layout and its phalanx must already be on the object by then.
        pos = ph.transform.localPosition;
    }

    public void UpdateNews(HeroData news)
    {
        // A null hero leaves the photo unchanged.
        if (news != null)
        {
            heroPhoto.UpdateContent(news);
        }
    }

    void OnDestroy()
    {
    }
}
