using UnityEngine;

// The text entry window of the web chat (GUI_InputPanel): Show(label) opens it with the label's text in its input;
// submitting the input, or its OK button (btnOk), writes the text back to the label and closes the window.
public class InputPanel : Panel
{
    private UIInput _input;
    private UIButton _btnOk;
    private UILabel _target;

    public static InputPanel Show(UILabel target)
    {
        InputPanel panel = Pool.GetUI<InputPanel>("GUI_InputPanel");
        panel._target = target;
        if (panel._input != null)
        {
            panel._input.value = target != null ? target.text : string.Empty;
            panel._input.isSelected = true;
        }
        return panel;
    }

    protected override void _PreStart()
    {
        _input = GetComponentInChildren<UIInput>(true);
        _btnOk = UIUtil.GetChildByName<UIButton>(gameObject, "btnOk", true);
    }

    protected override void _Init()
    {
        if (_input != null) EventDelegate.Set(_input.onSubmit, _Submit);
        if (_btnOk != null) Pool.GetComponent<UIEventListener>(_btnOk).onClick += _OnClickOk;
        if (Mask != null) Pool.GetComponent<UIEventListener>(Mask).onClick += _OnClickOk;
    }

    protected override void _Dispose()
    {
        if (_input != null) EventDelegate.Remove(_input.onSubmit, _Submit);
        if (_btnOk != null) Pool.GetComponent<UIEventListener>(_btnOk).onClick -= _OnClickOk;
        if (Mask != null) Pool.GetComponent<UIEventListener>(Mask).onClick -= _OnClickOk;
        _target = null;
    }

    private void _OnClickOk(GameObject go)
    {
        _Submit();
    }

    private void _Submit()
    {
        if (_target != null && _input != null) _target.text = _input.value;
        ToClosePanel();
    }
}
