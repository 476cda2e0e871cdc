/*
 * Each time the object is enabled, plays its legacy animation, then returns the object to the pool
 * after exitTime seconds.
 */
using UnityEngine;

public class AutoDestory : MonoBehaviour
{
    public float exitTime = 0.35f;

    private void OnEnable()
    {
        animation.Play();
        Invoke("SelfDestory", exitTime);
    }

    private void SelfDestory()
    {
        Pool.Recycle(gameObject);
    }
}
