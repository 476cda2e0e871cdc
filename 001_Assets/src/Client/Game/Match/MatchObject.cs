/*
 * Provides a lightweight scene graph for battle logic. Each node holds a parent, child nodes, a
 * list of MatchBehavior components and an optional Unity GameObject. Components are added by type
 * or by instance and looked up by type; the queries return new lists. Destroy and RemoveChild tear
 * down behaviors, while Clean prunes behaviors and child nodes whose isAlive flag is false, depth
 * first.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 战斗物体。
/// </summary>
public class MatchObject
{
    public event System.Action onPosition;

    private MatchObject _parent;
    private Vector3 _position = Vector3.zero;
    private List<MatchObject> _children = new List<MatchObject>();
    private List<MatchBehavior> _behaviors = new List<MatchBehavior>();
    private GameObject _gameObject;
    private string _name;
    public bool isAlive = true;

    public Vector3 position
    {
        get { return _position; }
        set
        {
            if (value != _position) { _position = value; }
            // Fires on every assignment, even when the value is unchanged.
            if (onPosition != null) { onPosition(); }
        }
    }

    public MatchObject parent
    {
        get { return _parent; }
    }

    public List<MatchObject> children
    {
        get { return _children; }
    }

    public GameObject gameObject
    {
        get { return _gameObject; }
    }

    public string name
    {
        get { return _name; }
    }

    public MatchObject() { }
    public MatchObject(GameObject gameObject)
    {
        _gameObject = gameObject;
        _name = gameObject.name;
    }

    public MatchObject(string name)
    {
        _name = name;
    }

    public void AddChild(MatchObject mo)
    {
        // The node is not removed from any earlier parent's list, so it must be detached first.
        mo._parent = this; _children.Add(mo);
    }

    public void RemoveChild(MatchObject mo)
    {
        // Destroys the subtree before detaching it; the node's behaviors are gone afterwards.
        MatchBehavior.Destroy(mo);
        mo.Destroy();
        _children.Remove(mo); mo._parent = null;
    }

    public void RemoveAllChild()
    {
        for (int i = _children.Count - 1; i >= 0; i--)
        {
            RemoveChild(_children[i]);
        }
    }

    public T AddComponent<T>() where T : MatchBehavior
    {
        return AddComponent(typeof(T)) as T;
    }

    public MatchBehavior AddComponent(System.Type type)
    {
        // CreateInstance is given the simple type name, so it resolves only types declared outside
        // any namespace that have a public parameterless constructor. Otherwise the result is null
        // and Init throws.
        MatchBehavior behavior = type.Assembly.CreateInstance(type.Name) as MatchBehavior;
        behavior.Init(this);
        _behaviors.Add(behavior);
        return behavior;
    }

    public MatchBehavior AddComponent(MatchBehavior behavior)
    {
        behavior.Init(this);
        _behaviors.Add(behavior);
        return behavior;
    }

    public T GetComponent<T>() where T : MatchBehavior
    {
        // Returns the first match in insertion order, or null.
        return _behaviors.Find(b => b is T) as T;
    }

    public MatchBehavior GetComponent(System.Type type)
    {
        // Matches the exact type or a subclass, but not a type that is only an implemented
        // interface.
        return _behaviors.Find(b => ((b.GetType() == type) || (b.GetType().IsSubclassOf(type))));
    }

    public List<T> GetComponents<T>() where T : MatchBehavior
    {
        List<T> behaviors = new List<T>();
        _behaviors.ForEach(c => { if (c is T) { behaviors.Add(c as T); } });
        return behaviors;
    }

    public List<MatchBehavior> GetComponents(System.Type type)
    {
        return _behaviors.FindAll(b => ((b.GetType() == type) || (b.GetType().IsSubclassOf(type))));
    }

    public List<T> GetComponentsInChildren<T>() where T : MatchBehavior
    {
        List<T> behaviors = new List<T>();
        // The node's own behaviors are excluded. Direct children's behaviors come first, then each
        // child's descendants in turn.
        _children.ForEach(c => { behaviors.AddRange(c.GetComponents<T>()); });
        _children.ForEach(c => { behaviors.AddRange(c.GetComponentsInChildren<T>()); });
        return behaviors;
    }

    public List<MatchBehavior> GetComponentsInChildren(System.Type type)
    {
        List<MatchBehavior> behaviors = new List<MatchBehavior>();
        _children.ForEach(c => { behaviors.AddRange(c.GetComponents(type)); });
        _children.ForEach(c => { behaviors.AddRange(c.GetComponentsInChildren(type)); });
        return behaviors;
    }

    public bool RemoveComponent(MatchBehavior behavior)
    {
        // The behavior is destroyed even when it is not attached here; the return value only
        // reports whether it was in the list.
        behavior.Destroy();
        return _behaviors.Remove(behavior);
    }

    public void Destroy()
    {
        // Children are destroyed but keep their parent link and isAlive flag. Behaviors are then
        // removed from the end so indexes stay valid.
        foreach (MatchObject child in _children)
        {
            child.Destroy();
        }
        for (int i = _behaviors.Count - 1; i >= 0; i--)
        {
            RemoveComponent(_behaviors[i]);
        }
        _behaviors.Clear(); _children.Clear();
    }

    public void Clean()
    {
        List<MatchBehavior> r;
        // Dead behaviors are collected first so removal does not alter the list being searched.
        r = _behaviors.FindAll(b => !b.isAlive);
        for (int i = r.Count - 1; i >= 0; i--)
        {
            RemoveComponent(r[i]);
        }
        // Children are cleaned before dead ones are pruned, so a dead child's dead behaviors are
        // removed before RemoveChild destroys the rest.
        _children.ForEach(c => { c.Clean(); });
        for (int i = _children.Count - 1; i >= 0; i--)
        {
            if (!_children[i].isAlive)
            {
                RemoveChild(_children[i]);
            }
        }
    }
}
