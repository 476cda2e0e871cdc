/*
 * Battle scene references: a background and its container, a tk2dSprite mask, a QTE transform,
 * left and right anchors, and ordered position lists for each side.
 */
using UnityEngine;
using System.Collections.Generic;

public class Layout_DotaScene : MonoBehaviour 
{
	public GameObject bg;
	public Transform bgContainer;
	public tk2dSprite mask;
	public Transform qteTransform;
	public Transform anchorL;
	public Transform anchorR;
	
	public List<Transform> myPositions;
	public List<Transform> oppPositions;
}
