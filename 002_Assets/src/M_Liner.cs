/*
 * Linear mover settings: an isLook flag and a flySpeed that defaults to 1000.
 */
using UnityEngine;

public class M_Liner : M_MoveEffect {

    public bool isLook = false;		//消除warning

    public int flySpeed = 1000;                  //飞行速度
}
