/*
 * M_MoveEffect variant with one isLook flag, false by default.
 */
using UnityEngine;

public class M_Ejection : M_MoveEffect
{
    public bool isLook = false;
}
