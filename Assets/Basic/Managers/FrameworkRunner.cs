/*
 * Creates on first use an object that survives scene loads and exists only to host coroutines, so
 * static code without a MonoBehaviour of its own can start them through Run.
 */
using System.Collections;
using UnityEngine;

namespace Basic.Managers
{
    // Hidden object that runs the framework's own coroutines (module scene loading, hint timers, music).
    internal class FrameworkRunner : MonoBehaviour
    {
        private static FrameworkRunner _instance;

        internal static FrameworkRunner instance
        {
            get
            {
                if (_instance == null)
                {
                    GameObject go = new GameObject("BasicFramework");
                    Object.DontDestroyOnLoad(go);
                    _instance = go.AddComponent<FrameworkRunner>();
                }
                return _instance;
            }
        }

        /// <summary>
        /// The coroutine belongs to this object, so it keeps running across scene loads.
        /// </summary>
        internal static Coroutine Run(IEnumerator routine)
        {
            return instance.StartCoroutine(routine);
        }
    }
}
