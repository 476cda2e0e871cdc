/*
 * Makes the ReCon button return this component's own GameObject to the pool when clicked, adding
 * the click listener in Awake and removing it in OnDestroy.
 */
using UnityEngine;

public class ReConnect : MonoBehaviour
{
    public UIButton ReCon;
    void Awake()
    {
        Pool.GetComponent<UIEventListener>(ReCon.gameObject).onClick += _OnClickReConnent;
    }

    void _OnClickReConnent(GameObject go)
    {
        Pool.Recycle(gameObject);
    }

    void OnDestroy()
    {
        Pool.GetComponent<UIEventListener>(ReCon.gameObject).onClick -= _OnClickReConnent;
    }

}
