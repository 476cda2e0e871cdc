/*
 * Drives a confirm box built on Panel. The caller fills in the text and callbacks through
 * SetAlertInfo or the Show*NotEnough helpers. _Init wires the layout's buttons and the mask to the
 * click handlers. _Dispose unhooks them, resets the flags and clears the callbacks so the box can
 * be reused. The click handlers copy each callback to a local before closing the panel, because
 * closing can lead to _Dispose, which clears the fields.
 */
using System;
using Basic.Views;
using PureMVC.Patterns;
using UnityEngine;

namespace Basic.Managers
{
    // The confirm box (GUI_Alert, GUI_Alert_BtnOK …; its view holds Layout_Alert: label, btnOK, btnCancel).
    // OK runs the OK callbacks and closes the box unless isClickOKToClose is off; Cancel runs the cancel callback
    // and closes; closing runs the close callbacks. With isMaskEnableTouch a touch on the mask cancels too.
    public class Alert : Panel
    {
        /// <summary>
        /// Reset to true on every dispose, so turning it off holds for one showing only.
        /// </summary>
        public bool isClickOKToClose = true;
        public bool isMaskEnableTouch = true;

        private Layout_Alert _layout;
        private string _content = "";
        private Action _onOK;
        private Action _onCancel;
        private Action _onClose;

        private Layout_Alert layout
        {
            get
            {
                if (_layout == null) _layout = GetComponent<Layout_Alert>();
                return _layout;
            }
        }

        protected override bool _isAlert
        {
            get { return true; }
        }

        public string content
        {
            get { return _content; }
            set
            {
                _content = value ?? "";
                // Text set before the view is initialised is only stored; _Init copies it to the
                // label later.
                if (layout != null && layout.label != null) layout.label.text = _content;
            }
        }

        protected override void _PreStart()
        {
            isPopup = true;
            hasMask = true;
            // The layout's own setting overrides the field's default before the box starts.
            if (layout != null) isMaskEnableTouch = layout.isMaskEnableTouch;
        }

        protected override void _Init()
        {
            if (layout == null) return;
            if (layout.label != null) layout.label.text = _content;
            if (layout.btnOK != null) Pool.GetComponent<UIEventListener>(layout.btnOK).onClick += _OnClickOK;
            if (layout.btnCancel != null) Pool.GetComponent<UIEventListener>(layout.btnCancel).onClick += _OnClickCancel;
            // Mask clicks go through _OnClickMask, which cancels only while isMaskEnableTouch is
            // on.
            if (Mask != null) Pool.GetComponent<UIEventListener>(Mask).onClick += _OnClickMask;
        }

        protected override void _Dispose()
        {
            if (layout != null)
            {
                if (layout.btnOK != null) Pool.GetComponent<UIEventListener>(layout.btnOK).onClick -= _OnClickOK;
                if (layout.btnCancel != null) Pool.GetComponent<UIEventListener>(layout.btnCancel).onClick -= _OnClickCancel;
            }
            if (Mask != null) Pool.GetComponent<UIEventListener>(Mask).onClick -= _OnClickMask;
            // The close callback is taken and the fields are cleared before it runs. A callback
            // that reopens this box with new callbacks is therefore not wiped by this dispose.
            Action onClose = _onClose;
            _onOK = _onCancel = _onClose = null;
            isClickOKToClose = true;
            if (layout != null) isMaskEnableTouch = layout.isMaskEnableTouch;
            if (onClose != null) onClose();
        }

        public Alert SetAlertInfo(string text, Action onOK, Action onCancel = null)
        {
            content = text;
            // Replaces rather than adds: earlier OK and cancel callbacks, including ones from
            // RegisterOnOK, are dropped, so register extra OK handlers after this call.
            _onOK = onOK;
            _onCancel = onCancel;
            return this;
        }

        public void RegisterOnOK(Action onOK)
        {
            _onOK += onOK;
        }

        public void RegisterOnClose(Action onClose)
        {
            _onClose += onClose;
        }

        public void ShowDiamondNotEnough(string text = "")
        {
            // An empty or null text falls back to the localized default. OK sends a PureMVC
            // notification that opens the diamond shop.
            SetAlertInfo(string.IsNullOrEmpty(text) ? OTManager.Get("diamond_not_enough") : text,
                () => Facade.Instance.SendNotification("SHOW_DIAMONDSHOP"));
        }

        public void ShowMoneyNotEnough(string text = "")
        {
            SetAlertInfo(string.IsNullOrEmpty(text) ? OTManager.Get("gold_not_enough") : text,
                () => Facade.Instance.SendNotification("SHOW_DIAMOND_EXCHANGE_COIN_PANEL"));
        }

        public void ShowPsNotEnough(string text = "")
        {
            SetAlertInfo(string.IsNullOrEmpty(text) ? OTManager.Get("phy_strength_not_enough") : text,
                () => Pool.GetUI<PhyStrengthExchangePanel>(ResConfig.GUI_PHY_STRENGTH_EXCHANGE_PANEL));
        }

        private void _OnClickOK(GameObject go)
        {
            Audio.PlayClickOk();
            Action onOK = _onOK;
            // With isClickOKToClose off, the box stays open and onOK runs while it is still shown.
            if (isClickOKToClose) ToClosePanel();
            if (onOK != null) onOK();
        }

        private void _OnClickCancel(GameObject go)
        {
            Audio.PlayClickCancle();
            Action onCancel = _onCancel;
            ToClosePanel();
            // Cancel always closes, then runs the callback captured before closing.
            if (onCancel != null) onCancel();
        }

        private void _OnClickMask(GameObject go)
        {
            if (isMaskEnableTouch) _OnClickCancel(go);
        }
    }
}
