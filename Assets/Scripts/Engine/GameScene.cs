using UnityEngine;

// The game's scene view (SCENE_Game): holds the battle scene (dotaScene) under it.
public class GameScene : MonoBehaviour
{
    public static GameScene instance;

    public GameObject dotaScene;

    void Awake()
    {
        instance = this;
        Transform t = transform.Find("dotaScene");
        if (t != null) dotaScene = t.gameObject;
    }

    void OnDestroy()
    {
        if (instance == this) instance = null;
    }
}
