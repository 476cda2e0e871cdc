/*
 * Spins the imgConnect sprite about its local z axis by a fixed angle, skipping frames between
 * turns.
 */
using UnityEngine;

public class ConnectRotation : MonoBehaviour {
	
	public UISprite imgConnect;
	public float rotateSpeed = -30;
	public int UpdateSpace = 1;

	private int _UpdateTime;
	private Transform _connectTransform;
	private Vector3 rotation = Vector3.zero;

	// Use this for initialization
	void Start () {
		_connectTransform = imgConnect.transform;
		_UpdateTime = 0;
	}
	
	// Update is called once per frame
	void Update () {
		// Turns rotateSpeed degrees once every max(UpdateSpace, 1) + 1 frames, with no scaling by
		// frame time. With UpdateSpace 2 the counter runs 0, 1, 2, 3 and then resets, so the
		// sprite turns once per three frames.
		if (_UpdateTime <= 0)
		{
			_connectTransform.Rotate(Vector3.forward, rotateSpeed);
			_UpdateTime ++;
		}
		else
		{
			_UpdateTime ++;
			if (_UpdateTime > UpdateSpace)
			{
				_UpdateTime = 0;
			}
		}
	}
}
