/*
 * Lists objects, each paired with a delay that defaults to 0.5.
 */
using UnityEngine;

public class M_DelayShower : M_MoveEffect  {

    public Delayer[] delayers;

    [System.Serializable]
    public class Delayer
    {
        public GameObject go;
        public float delay = 0.5f;
    }
}
