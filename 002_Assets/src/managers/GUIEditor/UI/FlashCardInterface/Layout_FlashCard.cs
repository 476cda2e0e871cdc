/*
 * Holds one effect GameObject reference assigned in the Inspector.
 */
using UnityEngine;

public class Layout_FlashCard : MonoBehaviour {
    public GameObject flashCardFx;
}
