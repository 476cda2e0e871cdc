/*
 * ScriptableObject asset that stores an array of FlashCardTplItem entries.
 */
using UnityEngine;

public class FlashCardTpl : ScriptableObject {
    public FlashCardTplItem[] tpls;
}
