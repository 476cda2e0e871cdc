/*
 * Exposes an integer speed and a float maxScale, with no behavior.
 */
using UnityEngine;

public class Layout_NoticeScale : MonoBehaviour {
    public int speed;
    public float maxScale;
}
