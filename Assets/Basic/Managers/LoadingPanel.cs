using UnityEngine;

namespace Basic.Managers
{
    // The "please wait" cover while a request or a login runs (view GUI_DisableTouch); one at a time.
    public static class LoadingPanel
    {
        private static GameObject _view;

        public static void ShowLoading(string text, bool blockTouch)
        {
            if (_view == null) _view = FrameworkViews.Open(ResConfig.GUI_DISABLE_TOUCH, blockTouch);
            UILabel label = _view.GetComponentInChildren<UILabel>();
            if (label != null) label.text = text ?? "";
            Log.Debug("[Loading] " + text);
        }

        public static void HideLoading()
        {
            if (_view != null) Pool.Recycle(_view);
            _view = null;
        }
    }
}
