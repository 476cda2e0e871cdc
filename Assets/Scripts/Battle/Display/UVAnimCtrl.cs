using UnityEngine;

// Flip-book animation of a texture sheet (tilesX x tilesY frames) at fps; fx pause it with isEnable. Nothing is drawn:
// the current frame is the state.
public class UVAnimCtrl : MonoBehaviour
{
    public int tilesX = 1;
    public int tilesY = 1;
    public float fps = 10f;
    public bool isEnable = true;

    private int _frame;
    private float _time;

    public int frame { get { return _frame; } }

    void Update()
    {
        if (!isEnable || fps <= 0f) return;
        _time += Time.deltaTime;
        while (_time >= 1f / fps)
        {
            _time -= 1f / fps;
            UpdateFrame();
        }
    }

    public void UpdateFrame()
    {
        _frame = (_frame + 1) % Mathf.Max(1, tilesX * tilesY);
    }
}
