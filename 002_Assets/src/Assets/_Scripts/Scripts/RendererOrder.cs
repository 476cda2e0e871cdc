/*
 * Copies order into the renderer's sortingOrder on Awake, in edit mode as well.
 */
using UnityEngine;

[ExecuteInEditMode]
public class RendererOrder : MonoBehaviour
{
    [SerializeField]
    public int order  = 0;

    void Awake()
    {
        renderer.sortingOrder = order;
    }
}
