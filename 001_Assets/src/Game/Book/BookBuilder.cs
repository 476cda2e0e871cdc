/*
 * Builds the pooled UI object for one book page. It picks a prefab name from the page's item type,
 * whether its chapter is an Activity chapter, and the ending suffix, then hands the page to that
 * prefab's component. Home, Chapters and Turn pages produce an object; None, End and any other
 * type return null, which callers must handle.
 */
using Config;
using UnityEngine;

public class BookBuilder {

    public static GameObject BuildPage(BookItem page, string ending, Transform container) {

        GameObject theItem = null;

        switch (page.itemType) {

            case Config.BookItemType.None:
                break;

            case Config.BookItemType.Home:
                
                theItem = Pool.Get("GUI_BH" + ending, container);

                break;

            case Config.BookItemType.End:

                break;

            case Config.BookItemType.Chapters:
                
                // The page must really be a BookChapters; otherwise the as cast gives null and the
                // member access throws.
                if((page as BookChapters).type == DotaType.Activity) {

                    theItem = Pool.Get("GUI_BAC" + ending, container);
                    theItem.GetComponent<GUIBookActivityChapter>().SetChapters(page as BookChapters);

                }else {

                    theItem = Pool.Get("GUI_BC" + ending, container);
                    theItem.GetComponent<GUIBookChapter>().SetChapters(page as BookChapters);
                }

                break;
            case Config.BookItemType.Turn:


                // Turn pages must be BookTurn with a non-null chapter for this check to work.
                if((page as BookTurn).chapter.type == DotaType.Activity) {

                    theItem = Pool.Get("GUI_ABT" + ending, container);

                    // Only the "_B" and "_A" endings set up the turn component; any other ending
                    // returns the prefab unconfigured. The B component takes the page as a
                    // BookItem, the A component takes the cast BookTurn.
                    if (ending == "_B") {
                        theItem.GetComponent<GUIBookAcitivityTurnB>().SetTurn(page);
                    }
                    if (ending == "_A") {
                        BookTurn bkTurn = page as BookTurn;
                        theItem.GetComponent<GUIBookAcitivityTurnA>().SetTurn(bkTurn);
                    }

                }else {
                    theItem = Pool.Get("GUI_BT" + ending, container);
                    if (ending == "_B") {
                        theItem.GetComponent<GUIBookTurnB>().SetTurn(page);
                    }
                    if (ending == "_A") {
                        BookTurn bkTurn = page as BookTurn;
                        theItem.GetComponent<GUIBookTurnA>().SetTurn(bkTurn);
                    }
                }

                break;

            default:
                break;
        }

        return theItem;

    }

}
