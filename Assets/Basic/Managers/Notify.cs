using System;
using Basic.Views;
using UnityEngine;

namespace Basic.Managers
{
    // A message box with one button (view GUI_Notify): its first label shows the text; the button (or, when the view
    // has none, a touch on the mask) runs the callback and closes it.
    public class Notify : Panel
    {
        private UILabel _label;
        private UIButton _button;
        private string _text = "";
        private Action _onOK;

        protected override void _PreStart()
        {
            isPopup = true;
            hasMask = true;
            _label = GetComponentInChildren<UILabel>(true);
            _button = GetComponentInChildren<UIButton>(true);
        }

        protected override void _Init()
        {
            if (_label != null) _label.text = _text;
            GameObject trigger = _button != null ? _button.gameObject : Mask;
            if (trigger != null) Pool.GetComponent<UIEventListener>(trigger).onClick += _OnClickOK;
        }

        protected override void _Dispose()
        {
            GameObject trigger = _button != null ? _button.gameObject : Mask;
            if (trigger != null) Pool.GetComponent<UIEventListener>(trigger).onClick -= _OnClickOK;
            _onOK = null;
        }

        public void SetNotify(string text, Action onOK = null)
        {
            _text = text ?? "";
            _onOK = onOK;
            if (_label != null) _label.text = _text;
        }

        private void _OnClickOK(GameObject go)
        {
            Audio.PlayClickOk();
            Action onOK = _onOK;
            ToClosePanel();
            if (onOK != null) onOK();
        }
    }
}
