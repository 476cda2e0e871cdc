using UnityEngine;

// A turn of a team-copy chapter: its size and how far the team got in it (process of 10000; -1: not started, no bar).
public class ChapterTurnTeam : ChapterTurn
{
    private const float FULL_PROCESS = 10000f;

    private ProgressAnimationPlayer _progress
    {
        get { return ((Layout_ChapterTurnTeam)_layout).progress; }
    }

    public void UpdateContent(int width, int height, int process)
    {
        _SetSize(width, height);
        if (_layout.starsBg != null) _layout.starsBg.gameObject.SetActive(false);
        if (_layout.stars != null) _layout.stars.gameObject.SetActive(false);
        if (_progress == null) return;
        _progress.gameObject.SetActive(process >= 0);
        if (process >= 0) _progress.SetValue(Mathf.Clamp01(process / FULL_PROCESS));
    }

    public void SetSliderActive(bool active)
    {
        if (_progress != null) _progress.gameObject.SetActive(active);
    }
}
