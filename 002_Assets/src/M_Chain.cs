/*
 * Chain movement effect that adds one LineRenderer reference to M_MoveEffect.
 */
using UnityEngine;

public class M_Chain : M_MoveEffect {

    public LineRenderer lineRenderer;
}
