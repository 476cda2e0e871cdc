/*
 * M_MoveEffect variant holding an effect position and a LineRenderer.
 */
using UnityEngine;

public class M_ChainRepeat : M_MoveEffect {

    public EffectPos fxPos;

    public LineRenderer lineRenderer;
}
