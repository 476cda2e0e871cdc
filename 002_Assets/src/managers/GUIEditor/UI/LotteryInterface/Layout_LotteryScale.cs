/*
 * Scale settings: a duration, a start flag, and start, end and final local scale vectors.
 */
using UnityEngine;

public class Layout_LotteryScale : MonoBehaviour {
    public float fTime;
    public bool bScaleOnStart;
    public Vector3 vec3StartScale;
    public Vector3 vec3EndScale;
    public Vector3 vec3FinalLocalScale;
}
