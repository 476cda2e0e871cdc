/*
 * Subscribes its click handler on its own object's UIEventListener in Awake and removes it in
 * OnDestroy. PathPanel calls UpdateItem once per entry with a value from the goods entity's
 * dungeon array.
 */
using Basic.Managers;
using PureMVC.Interfaces;
using PureMVC.Patterns;
using UnityEngine;

public class Pathitem : MonoBehaviour
{
    public UILabel desc;
    public UILabel name;
    public UILabel sum;
    public UISprite imgItem;


    private void Awake()
    {
        Pool.GetComponent<UIEventListener>(this.gameObject).onClick += _OnClickBtnRead;
    }

    /// <summary>
    /// 点击关卡
    /// </summary>
    /// <param name="go"></param>
    void _OnClickBtnRead(GameObject go) {}

    void OnDestroy()
    {
        Pool.GetComponent<UIEventListener>(this.gameObject).onClick -= _OnClickBtnRead;
    }

    internal void UpdateItem(int p)
    {}
}
