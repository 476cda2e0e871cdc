using UnityEngine;

// The screen area the game draws in.
public static class AspectUtility
{
    public static int screenWidth { get { return Screen.width; } }
    public static int screenHeight { get { return Screen.height; } }
    public static Rect screenRect { get { return new Rect(0, 0, Screen.width, Screen.height); } }
}
