/*
 * Point marker layout holding one image GameObject.
 */
using UnityEngine;

public class Layout_NoticePoint : MonoBehaviour {

    public GameObject img;
                                           
}
