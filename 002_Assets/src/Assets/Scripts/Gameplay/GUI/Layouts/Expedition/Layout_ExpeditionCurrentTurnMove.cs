/*
 * Holds two Vector3 values, a move speed and an offset; no methods.
 */
using UnityEngine;

public class Layout_ExpeditionCurrentTurnMove : MonoBehaviour {
    public Vector3 m_Vec3MoveSpeed;
    public Vector3 m_VecOffset;
}
