/*
 * M_MoveEffect variant with a LineRenderer and two flags that default to true.
 */
using UnityEngine;

public class M_ChainHome : M_MoveEffect {

    public LineRenderer lineRenderer;

    public bool hideOwner = true;

    public bool isInvincible = true;

}
