/*
 * Shows one hero card and lets the player toggle it between its resting place and an enlarged view
 * turned 90 degrees. UpdataHeroAltas fills the card from a HeroData: texture, name, type icon,
 * skill icons, stars, grade frame and color, and an optional skin effect. _Init puts the card back
 * to the transform cached in Awake, sizes the mask to the scene, computes the enlarged scale and
 * hooks the card's click. A click runs the _RotationHero coroutine, which blends position,
 * rotation and scale each frame; _isShowing holds the direction and _isShowFinished blocks clicks
 * until the coroutine ends.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class HeroAltasPanel : Panel
{
    private Layout_HeroAltasPanel _mLayout;
    Animation _animHeroAltas;
    bool _isShowing = false;
    private Vector3 _localPosHeroAltas;
    private Quaternion _rotateHeroAltas;
    private Vector3 _localScaleHeroAltas;
    private Vector3 _targetlocalScaleHeroAltas;
    public GameObject fx;

    /// <summary>
    /// True when no flip is running; a click is accepted only while it is true.
    /// </summary>
    private bool _isShowFinished = true;
    private float _rotationTime = 0.2f;
    /// <summary>
    /// Looks up the layout component on first use and caches it, so the accessors below work even
    /// before Awake.
    /// </summary>
    Layout_HeroAltasPanel _layout { get { if (_mLayout == null) _mLayout = GetComponent<Layout_HeroAltasPanel>(); return _mLayout; } }
    public UITexture pngHeroAltas { get { return _layout.pngHeroAltas; } }
    public UISprite pngGrade { get { return _layout.pngGrade; } }
    public UISprite pngMark { get { return _layout.pngMark; } }
    public UISprite imgHeroType { get { return _layout.imgHeroType; } }
    public List<UISprite> pngStar { get { return _layout.pngStar; } }
    public List<UISprite> imgSkillList { get { return _layout.imgSkillList; } }
    public UILabel txtHeroName { get { return _layout.txtHeroName; } }
    public Vector3 _targetPosition { get { return _layout._targetPosition; } }
    public UISprite _bg02 { get { return _layout._bg02; } }
    public GameObject heroFx { get { return _layout.heroFx; } }

    protected void Awake()
    {
        base.Awake();

        // Stores the card's starting transform so each _Init and each hide can return to it.
        _localPosHeroAltas = pngHeroAltas.transform.localPosition;
        _rotateHeroAltas = pngHeroAltas.transform.rotation;
        _localScaleHeroAltas = pngHeroAltas.transform.localScale;
    }

    private void OnDisable()
    {
        base.OnDisable();
        // Rewinds and re-enables the slide-in tween so it starts from its first frame when the
        // panel is reused.
        TweenPosition _tween = transform.GetComponent<TweenPosition>();
        if (null != _tween)
        {
            _tween.ResetToBeginning();
            _tween.enabled = true;
        }
    }

    protected override void _Init()
    {
        _animHeroAltas = pngHeroAltas.transform.GetComponent<Animation>();
        pngHeroAltas.transform.localPosition = _localPosHeroAltas;
        pngHeroAltas.transform.rotation = _rotateHeroAltas;
        pngHeroAltas.transform.localScale = _localScaleHeroAltas;


        // The mask covers the whole scene; it stays hidden until a click and remains visible only
        // while the card is enlarged.
        Vector2 sceneSize = _GetMaxSize();
        pngMark.width = (int)sceneSize.x;
        pngMark.height = (int)sceneSize.y;

        pngMark.gameObject.SetActive(false);
        // The width loses 25 units before the fit so the enlarged card keeps a margin.
        sceneSize.x -= 25f;
        _targetlocalScaleHeroAltas = _GetTargetScale(sceneSize);
        _isShowing = false;
        _isShowFinished = true;

        // Removed again in _Dispose, so each _Init adds one handler.
        Pool.GetComponent<UIEventListener>(pngHeroAltas).onClick += _OnHeroAltasClick;

        GetComponent<TweenPosition>().ResetToBeginning();
        GetComponent<TweenPosition>().PlayForward();
    }

    protected override void _Dispose()
    {
        Pool.GetComponent<UIEventListener>(pngHeroAltas).onClick -= _OnHeroAltasClick;
    }

    private void _OnCloseBtnClick(GameObject go)
    {
        Pool.Recycle(gameObject);
    }

    private void _OnHeroAltasClick(GameObject go)
    {
        if (_isShowFinished)
        {
            DisableTouch();
            _isShowFinished = false;
            _isShowing = !_isShowing;

            // The mask is turned on for both directions so it covers the screen while the card
            // moves.
            pngMark.gameObject.SetActive(true);
            // Stopping by name first keeps two copies of the coroutine from running at once.
            StopCoroutine("_RotationHero");
            StartCoroutine("_RotationHero");
        }

    }

    private IEnumerator _RotationHero()
    {
        MaskShow();
        float tempTime = 0;
        Quaternion newQua = new Quaternion();
        while (tempTime <= _rotationTime)
        {
            float step = 0;
            // Showing ramps step from 0 to 1, hiding from 1 to 0; with _rotationTime 0.2, tempTime
            // 0.1 gives step 0.5, a 45 degree turn and a position halfway along.
            if (_isShowing)
                step = tempTime / _rotationTime;
            else
                step = (_rotationTime - tempTime) / _rotationTime;

            pngHeroAltas.transform.localPosition = _localPosHeroAltas + (_targetPosition - _localPosHeroAltas) * step;
            newQua.eulerAngles = new Vector3(0, 0, 90f * step);
            pngHeroAltas.transform.rotation = newQua;
            pngHeroAltas.transform.localScale = _localScaleHeroAltas + (_targetlocalScaleHeroAltas - _localScaleHeroAltas) * step;
            tempTime += Time.deltaTime;
            yield return null;
        }

        // The loop exits after tempTime passes _rotationTime, so the last frame's step is below 1;
        // these lines snap the card to its exact end state.
        if (_isShowing)
        {
            pngHeroAltas.transform.localPosition = _targetPosition;
            newQua.eulerAngles = new Vector3(0, 0, 90f);
            pngHeroAltas.transform.rotation = newQua;
            pngHeroAltas.transform.localScale = _targetlocalScaleHeroAltas;
        }
        else
        {
            pngHeroAltas.transform.localPosition = _localPosHeroAltas;
            newQua.eulerAngles = Vector3.zero;
            pngHeroAltas.transform.rotation = newQua;
            pngHeroAltas.transform.localScale = _localScaleHeroAltas;
        }

        pngMark.gameObject.SetActive(_isShowing);

        // Waiting one more frame before re-enabling touch keeps a click in the final frame from
        // starting a new flip.
        yield return null;


        if (!_isShowFinished)
        {
            EnableTouch();
            _isShowFinished = true;
        }
        MaskHide();
    }

    public void UpdataHeroAltas(int currentHeroTplID)
    {
        // Resolves the id to a HeroData and fills the card through the overload below.
        HeroData _herodata = HeroManager.instance.GetHeroByPetid(currentHeroTplID);
        UpdataHeroAltas(_herodata);

    }

    public void UpdataHeroAltas(HeroData _herodata)
    {
        // Any earlier skin effect goes back to the pool before a new hero is shown, so effects do
        // not pile up under heroFx.
        if (fx != null)
        {
            Pool.Recycle(fx);  
            fx = null;
        }
        // A skin effect is added only when dynamic data exists and UseSkin is nonzero; its pool
        // name is the skin value followed by HEROCARDFX.
        if (_herodata.dynamicData != null && _herodata.dynamicData.UseSkin != 0)
        {
            string effectName = _herodata.dynamicData.UseSkin + "HEROCARDFX";
            fx = Pool.Get(effectName, heroFx.transform, "HEROCARDFX");
        }

        pngHeroAltas.mainTexture = Resourcer.Get<Texture>("HEROCARD", _herodata.heroAtlas);
        // Falls back to the default art when the hero's own texture is not found.
        if (pngHeroAltas.mainTexture == null)
        {
            pngHeroAltas.mainTexture = Resourcer.Get<Texture>("HEROCARD", _herodata.defaultHeroAtlas);
        }
        txtHeroName.text = _herodata.name;
        switch (_herodata.type)
        {
            case HeroType.AGILITY:
                imgHeroType.spriteName = "Agility";
                break;
            case HeroType.INTELLIGENCE:
                imgHeroType.spriteName = "Intelligence";
                break;
            case HeroType.STRENGTH:
                imgHeroType.spriteName = "Strength";
                break;
        }

        // Expects imgSkillList to have at least as many entries as the hero has skills.
        int _skillNum = _herodata.skills.Count;
        for (int i = 0; i < _skillNum; i++)
        {
            imgSkillList[i].spriteName = _herodata.skills[i].icon;
        }
        // Heroes without dynamic data show their base star count; for example star 3 keeps the
        // first three star sprites on and hides the rest.
        int star = _herodata.dynamicData != null ? _herodata.dynamicData.star : _herodata.baseStar;
        for (int i = 0; i < pngStar.Count; i++)
        {
            if (i < star)
            {
                pngStar[i].gameObject.SetActive(true);
            }
            else
            {
                pngStar[i].gameObject.SetActive(false);
            }
        }
        // Without dynamic data the grade is 1, giving the first frame and first color tier.
        int grade = _herodata.dynamicData != null ? _herodata.dynamicData.grade : 1;
        pngGrade.spriteName = _GradeFrame(grade);
        _bg02.color = _GradeColor(grade);
        Resources.UnloadUnusedAssets();
    }

    Color _colorGray = new Color(0.6745f, 0.6745f, 0.6745f);
    Color _colorGreen = new Color(0.4863f, 0.6745f, 0.149f);
    Color _colorPurple = new Color(0.7569f, 0.2667f, 0.6471f);
    Color _colorBule = new Color(0.1804f, 0.5686f, 0.7804f);
    /// <summary>
    /// Maps grade to color tiers: 1 or below gives 1, 2 to 3 gives 2, 4 to 6 gives 3, 7 to 10 gives
    /// 4, 11 and above gives 5.
    /// </summary>
    private Color _GradeColor(int grade)
    {
        if (grade < 2)
        {
            return ItemManager.instance.GetGradeColor(1);
        }
        else if (grade < 4)
        {
            return ItemManager.instance.GetGradeColor(2);
        }
        else if (grade < 7)
        {
            return ItemManager.instance.GetGradeColor(3);
        }
        else if (grade < 11)
        {
            return ItemManager.instance.GetGradeColor(4);
        }
        else
        {
            return ItemManager.instance.GetGradeColor(5);
        }
    }

    /// <summary>
    /// Frame buckets: 1, 2 to 3, 4 to 6, 7 to 11; any other value, including 0 or 12, takes the
    /// last frame.
    /// </summary>
    string _GradeFrame(int grade)
    {
        switch (grade)
        {
            case 1:
                return "bk_kapai_01";
            case 2:
            case 3:
                return "bk_kapai_02";
            case 4:
            case 5:
            case 6:
                return "bk_kapai_03";
            case 7:
            case 8:
            case 9:
            case 10:
            case 11:
                return "bk_kapai_04";
            default:
                return "bk_kapai_05";
        }

    }

    /// <summary>
    /// The card is turned 90 degrees when enlarged, so its width is fitted to the scene height and
    /// its height to the scene width; the smaller ratio keeps it inside the scene. For example, a
    /// 1280 by 720 area and a 400 by 600 card give 720/400 = 1.8 and 1280/600 = 2.13, so the scale
    /// is 1.8.
    /// </summary>
    protected Vector3 _GetTargetScale(Vector2 sceneSize)
    {
        float scaleByWidth = sceneSize.y / pngHeroAltas.width;
        float scaleByHeight = sceneSize.x / pngHeroAltas.height;
        float scale = Mathf.Min(scaleByWidth, scaleByHeight);
        return new Vector3(scale, scale, scale);
    }

}
