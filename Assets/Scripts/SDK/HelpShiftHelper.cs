using UnityEngine;

// The game's HelpShift (customer support) wrapper; the support view is not available, so nothing is shown.
public class HelpShiftHelper
{
    private static HelpShiftHelper _instance;
    public static HelpShiftHelper Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = new HelpShiftHelper();
            }
            return _instance;
        }
    }

    /// <summary>
    /// Only logs. Callers get no result and no view opens.
    /// </summary>
    public void OpenHelpShift()
    {
        Debug.Log("[helpshift] support view not shown");
    }
}
