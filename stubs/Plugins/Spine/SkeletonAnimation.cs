// Stand-in for spine-unity (SkeletonAnimation, SkeletonDataAsset, AtlasAsset): data only, nothing is drawn.
// A SkeletonDataAsset reads the animation names and durations from its skeleton JSON (Spine's export format);
// SkeletonAnimation builds the skeleton and animation state from it and advances the state each frame.
using System.Text.Json;
using Spine;
using UnityEngine;

public class AtlasAsset : ScriptableObject
{
    /// <summary>
    /// Empty, because this stub loads and caches no atlas; spine-unity's Reset drops the cached
    /// atlas so it is read again.
    /// </summary>
    public void Reset()
    {
    }
}

public class SkeletonDataAsset : ScriptableObject
{
    public AtlasAsset atlasAsset;
    public TextAsset skeletonJSON;

    private SkeletonData _skeletonData;

    public void Reset()
    {
        _skeletonData = null;
    }

    internal SkeletonData GetSkeletonData()
    {
        if (_skeletonData != null) return _skeletonData;
        _skeletonData = new SkeletonData();
        // With no JSON, this returns an empty skeleton, not null; spine-unity logs an error and
        // returns null.
        if (skeletonJSON == null || string.IsNullOrEmpty(skeletonJSON.text)) return _skeletonData;
        using (JsonDocument document = JsonDocument.Parse(skeletonJSON.text))
        {
            JsonElement animations;
            if (document.RootElement.ValueKind == JsonValueKind.Object && document.RootElement.TryGetProperty("animations", out animations))
            {
                foreach (JsonProperty animation in animations.EnumerateObject())
                {
                    _skeletonData.Animations.Add(new Spine.Animation(animation.Name, MaxTime(animation.Value)));
                }
            }
        }
        return _skeletonData;
    }

    // the duration of a Spine animation is the time of its last key in any timeline
    private static float MaxTime(JsonElement element)
    {
        float max = 0f;
        if (element.ValueKind == JsonValueKind.Object)
        {
            foreach (JsonProperty property in element.EnumerateObject())
            {
                if (property.Name == "time" && property.Value.ValueKind == JsonValueKind.Number) max = Mathf.Max(max, property.Value.GetSingle());
                else max = Mathf.Max(max, MaxTime(property.Value));
            }
        }
        else if (element.ValueKind == JsonValueKind.Array)
        {
            foreach (JsonElement item in element.EnumerateArray()) max = Mathf.Max(max, MaxTime(item));
        }
        return max;
    }
}

public class SkeletonAnimation : MonoBehaviour
{
    public SkeletonDataAsset skeletonDataAsset;
    public string _animationName;
    public bool loop;
    public float timeScale = 1f;
    public float H;
    public float S;
    public float V;

    [System.NonSerialized] public Skeleton skeleton;
    [System.NonSerialized] public Spine.AnimationState state;

    public string AnimationName
    {
        get
        {
            TrackEntry entry = state == null ? null : state.GetCurrent(0);
            return entry == null ? null : entry.animation.Name;
        }
        set
        {
            if (_animationName == value) return;
            _animationName = value;
            if (state == null) return;
            if (string.IsNullOrEmpty(value)) state.ClearTrack(0);
            else state.SetAnimation(0, value, loop);
        }
    }

    private void Awake()
    {
        Reset();
    }

    public void Reset()
    {
        SkeletonData data = skeletonDataAsset != null ? skeletonDataAsset.GetSkeletonData() : new SkeletonData();
        skeleton = new Skeleton(data);
        state = new Spine.AnimationState(new AnimationStateData(data));
        if (!string.IsNullOrEmpty(_animationName)) state.SetAnimation(0, _animationName, loop);
    }

    private void Update()
    {
        // Only the state's clock moves; no pose is applied to the skeleton, unlike spine-unity's
        // Update.
        if (state != null) state.Update(Time.deltaTime * timeScale);
    }
}
