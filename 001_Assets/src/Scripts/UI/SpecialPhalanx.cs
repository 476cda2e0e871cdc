/*
 * Phalanx subclass whose Start and Update methods have no body.
 */
using UnityEngine;

public class SpecialPhalanx : Phalanx {

	void Start () {
	
	}
	
	void Update () {
	
	}
}
