/*
 * Exposes integer speed, height and width for Inspector setup, with no behavior.
 */
using UnityEngine;

public class Layout_NoticeMove : MonoBehaviour {
    public int speed;
    public int height;
    public int width;
}
