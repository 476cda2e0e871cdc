/*
 * Panel layout that exposes a single card button.
 */
using UnityEngine;

public class Layout_FlashCardDetailPanel : Layout_Panel {
    public UIButton btnCard;
}
