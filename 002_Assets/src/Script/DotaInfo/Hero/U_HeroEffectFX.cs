/*
 * Holds a single ParticleSystem reference named bigFlame and declares no methods.
 */
using UnityEngine;

public class U_HeroEffectFX : MonoBehaviour
{
	public ParticleSystem bigFlame;
}
