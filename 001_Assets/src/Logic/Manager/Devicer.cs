/*
 * Unity component singleton that passes device messages on to listeners as ON_MESSAGE events.
 */
using UnityEngine;
using Basic.Managers;

/// <summary>
/// 获取设备相关的东西：调用和返回都基于Devicer，派发数据
/// </summary>
public class Devicer : MonoBehaviour 
{
	
	
	public static string ON_MESSAGE = "ON_MESSAGE";
	
	private static Devicer _instance;
	public static Devicer instance { 
		get {
			// Unity's overloaded bool check treats a destroyed component as missing, so a new
			// Devicer object is created on first use or after destruction.
			if (!_instance) {
				container = new GameObject();
				container.name = "Devicer";
				_instance = container.AddComponent(typeof(Devicer)) as Devicer;
				
			}
			return _instance;
		}
	}
	private static GameObject container;
	
	
	public void SaveToDevice (string key, string value)
	{
	}
	
	public void LoadFromDevice (string key)
	{
		// Sends the key straight back as an ON_MESSAGE event.
		OnMessage(key);
    }

	public void OnMessage (string msg)
	{
		EventManager.instance.DispatchEvent (instance,ON_MESSAGE, new object[]{msg});
	}

}
