/*
 * Screen effects run through one static instance that fades, flashes or shades a curtain sprite
 * and briefly slows time while shaking the main camera. Awake must run before any static call,
 * because every effect reads the stored instance or the cached sprite.
 */
using UnityEngine;
using System;

public class CameraFX : MonoBehaviour {
	static CameraFX instance;
	public GameObject curtain;
	static UISprite curtainSprite;
	static Action adv;

	public float fadeDuration	= 0.3f;
	public float flashDuration	= 0.3f;
	public float shadowDuration = 0.2f;
	public float slowTime 		= 0.5f;

	void Awake() {
		if(instance!=null) {
			Log.Warning("duplicate copies of cameraFX.");
		} else {
			instance = this;
		}
		curtainSprite = curtain.GetComponent<UISprite>();
	}
	
	void OnDestroy() {
	}

	// ==============================================================================

	static public void FadeIn() {
		FadeIn(Color.black);
	}
	/// <summary>
	/// Sets the full color, alpha included, and then tweens the curtain to full opacity over
	/// fadeDuration.
	/// </summary>
	static public void FadeIn(Color color) {
		SetColor(color);
		TweenAlpha.Begin(instance.curtain, instance.fadeDuration, 1f);
	}
	static public void FadeOut() {
		TweenAlpha.Begin(instance.curtain, instance.fadeDuration, 0f);
	}
	static public void SetColor(Color color) {
		curtainSprite.color=color;
	}
	static public void SetAlpha(float a) {
		Color c=curtainSprite.color;
		c.a=a;
		curtainSprite.color=c;
	}
	/// <summary>
	/// Snaps the curtain to opaque white, then tweens it to transparent over flashDuration.
	/// </summary>
	static public void Flash() {
		curtainSprite.color=Color.white;
		TweenAlpha.Begin(instance.curtain, instance.flashDuration, 0f);
	}
	static public void Shake() {
		instance._Shake();
	}
	/// <summary>
	/// With shadowDuration 0.2, DoAfter starts the 0.2 fade after 0.1 and restores timeScale after
	/// 0.2, so the fade outlasts the slowdown.
	/// </summary>
	void _Shake() {
		Color c=Color.black;
		c.a=0.5f;
		curtainSprite.color=c;
		Time.timeScale=slowTime;
		Engine.Instance.DoAfter(shadowDuration*0.5f,()=> {
			TweenAlpha.Begin(instance.curtain, shadowDuration, 0f);
		});
		Engine.Instance.DoAfter(shadowDuration,()=> {
			Time.timeScale=Engine.mTimeScale;
		});
		Camera.main.gameObject.ShakePosition(UnityEngine.Random.insideUnitCircle*100f,0.15f);
	}
}
