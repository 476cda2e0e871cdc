/*
 * Each effect update, rotates every listed transform about its own axis by rotationSpeed × frame
 * time degrees.
 */
using UnityEngine;
using System.Collections.Generic;

public class Rotating : MoveEffect
{
    public List<RotatingGroup> group;
    
    protected override void _OnUpdate()
    {
        group.ForEach(g => {
            g.mTrans.Rotate(g.rotationAxis, g.rotationSpeed * Time.deltaTime);
        });
    }
}

/// <summary>
/// One transform to rotate, with its axis and its speed in degrees per second.
/// </summary>
[System.Serializable]
public class RotatingGroup
{
    public Transform mTrans;
    public Vector3 rotationAxis = Vector3.up;
    public float rotationSpeed = 1f;
}
