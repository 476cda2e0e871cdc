/*
 * M_MoveEffect variant with one integer interval, which is zero unless set.
 */
using UnityEngine;

public class M_EjectDieDelay : M_MoveEffect  {

    public int interval;

}
