/*
 * Exposes one move-time float for the Inspector; declares no methods.
 */
using UnityEngine;

public class Layout_TeamerItem : MonoBehaviour
{
    public float moveTime;
}
