/*
 * Builds a HeroAnimationCamera under this object once and shows its camera's render texture on the
 * UITexture, then steps through template IDs: each hero is shown for switchTime seconds and plays
 * a new random animation whenever the previous one's time runs out. UpdateContent is the entry
 * point; it calls InitContent first, so the camera exists before the first hero is created.
 */
using UnityEngine;

// Shows heroes' animations on a UITexture (the lottery box): a HeroAnimationCamera renders into the texture and the
// watcher switches between the given heroes, each playing random animations.
public class HeroAnimationWatcher : MonoBehaviour
{
    public float switchTime = 6f;

    private HeroAnimationCamera _camera;
    private int[] _tplIDs = new int[0];
    private int _index;
    private float _time;
    private float _animationTime;

    /// <summary>
    /// Gives 0 while no IDs are set.
    /// </summary>
    public int currentTplID { get { return _tplIDs.Length > 0 ? _tplIDs[_index] : 0; } }

    public void InitContent()
    {
        // A camera that already exists makes this a no-op, so UpdateContent may call it every
        // time.
        if (_camera != null) return;
        GameObject go = new GameObject("HeroAnimationCamera");
        go.transform.parent = transform;
        GameObject cam = new GameObject("HeroCamera");
        cam.transform.parent = go.transform;
        cam.AddComponent<Camera>();
        _camera = go.AddComponent<HeroAnimationCamera>();
        UITexture texture = GetComponent<UITexture>();
        if (texture != null) texture.mainTexture = _camera.heroCamera.targetTexture;
    }

    public void UpdateContent(params int[] tplIDs)
    {
        InitContent();
        // null becomes an empty array, and Update then does nothing.
        _tplIDs = tplIDs ?? new int[0];
        _index = 0;
        _Show();
    }

    void Update()
    {
        if (_tplIDs.Length == 0 || _camera == null) return;
        _time += Time.deltaTime;
        _animationTime -= Time.deltaTime;
        // Only with two or more IDs does the hero change; with switchTime 6 and three IDs the
        // index runs 0, 1, 2, 0 every 6 s.
        if (_tplIDs.Length > 1 && _time >= switchTime)
        {
            _index = (_index + 1) % _tplIDs.Length;
            _Show();
        }
        else if (_animationTime <= 0f)
        {
            // At least 1 s passes between random animations, even when PlayRandAnimation returns
            // less.
            _animationTime = Mathf.Max(1f, _camera.PlayRandAnimation());
        }
    }

    private void _Show()
    {
        _time = 0f;
        // The first random animation of a new hero starts 1 s after it appears.
        _animationTime = 1f;
        if (_camera != null && _tplIDs.Length > 0) _camera.CreateAnimationHero(_tplIDs[_index]);
    }
}
