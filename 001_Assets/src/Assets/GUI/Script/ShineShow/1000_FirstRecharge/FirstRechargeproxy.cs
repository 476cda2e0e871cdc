/*
 * A MonoBehaviour whose constructor, Start and Update are all empty.
 */
using UnityEngine;
public class FirstRechargeproxy: MonoBehaviour {
    public FirstRechargeproxy () {}
    void Start () {}
    void Update () {
    }
}
