/*
 * Holds a card GameObject list, kept in the order set in the Inspector.
 */
using UnityEngine;
using System.Collections.Generic;

public class Layout_FlashCardShow : MonoBehaviour {
    public List<GameObject> cardList;
}
