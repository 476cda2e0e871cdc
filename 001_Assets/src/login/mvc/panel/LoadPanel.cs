/*
 * A panel with a progress slider and a message label, set to depth 0 when it starts.
 */
using UnityEngine;
using Basic;

public class LoadPanel : Panel
{
	public UISlider barLoad;
    public UILabel txtMessage;

	protected override void _Init()
	{	
        SetDepth(0);
	}

    /// <summary>
    /// Writes the progress straight to the slider; calling with no argument resets it to 0.
    /// </summary>
    public void UpdateLoad(float progress = 0.0f)
    {
        barLoad.value = progress;
    }

    public void SetText(string message)
    {
        txtMessage.text = message;
    }

	public void SetDepth(int depth)
	{
		GetComponent<UIPanel>().depth = depth;
	}
}
