using System.Collections.Generic;
using UnityEngine;

// Builds a hero's component tree from its prefab. Every Dynamic_MonoBehaviour whose key names a MatchBehavior class
// becomes that behaviour with the layout as its parameters (other layouts, e.g. family "MoveEffect", stay data the
// behaviours read). The prefab's child objects are the hero's actions, one child MatchObject each, in prefab order;
// the root gets the Hero (the class its "Hero" layout names, else the one of the hero's type), then its other
// behaviours, and a HeroAI when the prefab names none. The behaviours awake together once all are attached.
public static class HeroUtil
{
    public const string HERO_FAMILY = "Hero";

    public static Hero BulidHero(MatchObject mo, HeroData data, bool isPartner)
    {
        MatchBehavior.BeginBuild();
        try
        {
            return _Build(mo, data, isPartner);
        }
        finally
        {
            MatchBehavior.EndBuild();
        }
    }

    private static Hero _Build(MatchObject mo, HeroData data, bool isPartner)
    {
        GameObject go = mo.gameObject;
        if (go != null) { System.Array.ForEach(go.GetComponentsInChildren<Dynamic_MonoBehaviour>(true), _Complete); }
        if (go != null)
        {
            for (int i = 0; i < go.transform.childCount; i++)
            {
                GameObject childGo = go.transform.GetChild(i).gameObject;
                Dynamic_MonoBehaviour[] childLayouts = childGo.GetComponents<Dynamic_MonoBehaviour>();
                if (childLayouts.Length == 0) { continue; }
                MatchObject child = new MatchObject(childGo);
                mo.AddChild(child);
                List<Dynamic_MonoBehaviour> ordered = new List<Dynamic_MonoBehaviour>(childLayouts);
                ordered.Sort((a, b) => _IsAction(b).CompareTo(_IsAction(a)));
                ordered.ForEach(l => _AddBehaviour(child, l));
            }
        }

        Dynamic_MonoBehaviour[] layouts = go != null ? go.GetComponents<Dynamic_MonoBehaviour>() : new Dynamic_MonoBehaviour[0];
        Dynamic_MonoBehaviour aHero = System.Array.Find(layouts, l => typeof(Hero).IsAssignableFrom(_TypeOf(l)));
        System.Type heroType = aHero != null ? _TypeOf(aHero) : _HeroTypeOf(data.type);
        if (aHero == null) { aHero = System.Array.Find(layouts, l => l.family == HERO_FAMILY); }
        if (aHero == null) { aHero = _EmptyLayout(go); }

        Hero hero = (Hero)System.Activator.CreateInstance(heroType);
        hero.baseData = data;
        hero.aHero = aHero;
        hero.isPartner = isPartner;
        mo.AddComponent(hero);

        foreach (Dynamic_MonoBehaviour l in layouts)
        {
            if (l != aHero) { _AddBehaviour(mo, l); }
        }
        if (mo.GetComponent<HeroAI>() == null) { mo.AddComponent<HeroAI>(); }
        return hero;
    }

    private static System.Type _TypeOf(Dynamic_MonoBehaviour layout)
    {
        if (layout == null || string.IsNullOrEmpty(layout.key)) { return null; }
        System.Type t = typeof(MatchBehavior).Assembly.GetType(layout.key);
        return t != null && typeof(MatchBehavior).IsAssignableFrom(t) && !t.IsAbstract ? t : null;
    }

    private static int _IsAction(Dynamic_MonoBehaviour layout)
    {
        System.Type t = _TypeOf(layout);
        return t != null && typeof(HeroAction).IsAssignableFrom(t) ? 1 : 0;
    }

    private static System.Type _HeroTypeOf(HeroType type)
    {
        switch (type)
        {
            case HeroType.Strength: return typeof(StrengthHero);
            case HeroType.Agility: return typeof(AgilityHero);
            case HeroType.Intelligence: return typeof(IntelligenceHero);
        }
        return typeof(Hero);
    }

    private static MatchBehavior _AddBehaviour(MatchObject mo, Dynamic_MonoBehaviour layout)
    {
        System.Type t = _TypeOf(layout);
        if (t == null || typeof(Hero).IsAssignableFrom(t)) { return null; }
        MatchBehavior behavior = (MatchBehavior)System.Activator.CreateInstance(t);
        System.Reflection.FieldInfo f = t.GetField("layout");
        if (f != null && f.FieldType == typeof(Dynamic_MonoBehaviour)) { f.SetValue(behavior, layout); }
        return mo.AddComponent(behavior);
    }

    private static Dynamic_MonoBehaviour _EmptyLayout(GameObject go)
    {
        Dynamic_MonoBehaviour layout = (go ?? new GameObject("HERO")).AddComponent<Dynamic_MonoBehaviour>();
        layout.family = HERO_FAMILY;
        _Complete(layout);
        return layout;
    }

    // a serialized array is never null in a layout (as Unity loads it): a layout that names no values gets empty ones
    private static void _Complete(Dynamic_MonoBehaviour layout)
    {
        foreach (System.Reflection.FieldInfo f in typeof(Dynamic_MonoBehaviour).GetFields())
        {
            if (f.FieldType.IsArray && f.GetValue(layout) == null) { f.SetValue(layout, System.Array.CreateInstance(f.FieldType.GetElementType(), 0)); }
        }
    }
}
