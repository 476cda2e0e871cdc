// Stand-in for 2D Toolkit (tk2dSprite, tk2dTextMesh): data only, they hold their color, text, anchor and scale; nothing is drawn.
using UnityEngine;

public class tk2dSprite : MonoBehaviour
{
    public Color color = Color.white;
}

public class tk2dTextMesh : MonoBehaviour
{
    public string text = "";
    public TextAnchor anchor = TextAnchor.UpperLeft;
    public Vector3 scale = Vector3.one;
}
