/*
 * Movement settings for a ballistic effect, extending M_MoveEffect: motion type, speed, height,
 * minimum distance, rotation speed and optional start and end offsets.
 */
using UnityEngine;

public class M_BallisticProjectile : M_MoveEffect {

    public MotionType motionType = MotionType.lookForward;      //飞行方式

    public int flySpeed = 300;                  //飞行速度

    public int flyHeight = 15;                  //飞行高度

    public int minDistance = 100;               //飞行最小距离

    public float rotationSpeed = -10.0f;		//转动速度

    public bool ignoreDistance = true;          //为true会忽略minDistance，使用flyHeight作为高度

    public bool ignoreOffset = true;            //为true会忽略特效的起点和终点

	public Vector3 startFxOffset = Vector3.zero; //	起点偏移(ws)

	public Vector3 endFxOffset = Vector3.zero;	 //  终点偏移(ws)

    public enum MotionType
    {
        lookForward,
        Rotate,
        /// <summary>
        /// MOVING has the same underlying value as lookForward, so the two compare equal.
        /// </summary>
        MOVING = lookForward,
    }
}
