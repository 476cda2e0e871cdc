/*
 * Creates a label for a hero in the 2D UI layer at the hero's displayed top, then lifts it RISE
 * units over DURATION seconds and destroys it; allTexts holds the texts that are enabled right
 * now.
 */
using System.Collections.Generic;
using UnityEngine;

// A floating text over a hero (damage numbers, "miss", buff names): a label at the hero's top that rises and goes away.
public class FloatText : MonoBehaviour
{
    public const float DURATION = 1f;
    public const float RISE = 1f;

    /// <summary>
    /// Kept by OnEnable and OnDisable, so a destroyed text leaves the list.
    /// </summary>
    public static List<FloatText> allTexts = new List<FloatText>();

    public Hero hero;
    public FloatTextType type;
    public bool isMagic;
    public string text;

    private float _time;
    private Vector3 _from;

    public static FloatText Show(Hero hero, FloatTextType type, int content, bool isMagic)
    {
        // Only a positive Add, Energy or FT_ANY value gets a "+": 25 shows "+25"; other types show
        // the number as it is.
        string text = content > 0 && (type == FloatTextType.Add || type == FloatTextType.Energy || type == FloatTextType.FT_ANY) ? "+" + content : content.ToString();
        // A Miss with content 0 shows the word "miss" instead of "0".
        if (type == FloatTextType.Miss && content == 0) text = "miss";
        return Show(hero, type, text, isMagic);
    }

    public static FloatText Show(Hero hero, FloatTextType type, string content, bool isMagic)
    {
        // A null hero or an empty text creates nothing and returns null, so callers must allow for
        // null.
        if (hero == null || string.IsNullOrEmpty(content)) return null;
        DHero dHero = DisplayManager.instance.GetHero(hero);
        GameObject go = new GameObject("FloatText");
        Transform parent = Scene.Instance != null ? Scene.Instance.uiLayer2D : null;
        if (parent != null) go.transform.parent = parent;
        // Without a display hero the label starts at the hero's own position.
        go.transform.position = dHero != null ? dHero.top : hero.position;
        UILabel label = go.AddComponent<UILabel>();
        label.text = content;
        FloatText ft = go.AddComponent<FloatText>();
        ft.hero = hero;
        ft.type = type;
        ft.isMagic = isMagic;
        ft.text = content;
        // The start is read after parenting, so the rise begins at the label's placed position.
        ft._from = go.transform.position;
        return ft;
    }

    void OnEnable()
    {
        allTexts.Add(this);
    }

    void OnDisable()
    {
        allTexts.Remove(this);
    }

    void Update()
    {
        _time += Time.deltaTime;
        // With DURATION 1 and RISE 1, after 0.5 s the label is half a unit up; the clamp holds it
        // at the top.
        transform.position = _from + Vector3.up * RISE * Mathf.Clamp01(_time / DURATION);
        if (_time >= DURATION) Destroy(gameObject);
    }
}
