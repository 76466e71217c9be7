// Stands in for Android.App.AlertDialog: a dialog with a title, a message, a view and buttons. Once shown it waits for the
// user: a click on a button (GetButton(...).PerformClick()) or a cancel tells its listeners and closes it. Shown over an
// activity, it takes the back key first: a cancelable dialog is cancelled by it.
using System.Collections.Generic;
using Android.Content;
using Android.Widget;

namespace Android.App
{
    public class AlertDialog : Java.Lang.Object, IDialogInterface
    {
        private readonly Dictionary<DialogButtonType, Button> _buttons = new Dictionary<DialogButtonType, Button>();
        private IDialogInterfaceOnCancelListener _onCancel;
        private Activity _owner;

        public string Title { get; private set; }

        public string Message { get; private set; }

        public bool Cancelable { get; private set; } = true;

        public bool IsShowing { get; private set; }

        public Android.Views.View View { get; private set; }

        public void Show()
        {
            if (!IsShowing)
                _owner?.ShownDialogs.Add(this);
            IsShowing = true;
        }

        public void Dismiss()
        {
            IsShowing = false;
            _owner?.ShownDialogs.Remove(this);
        }

        public virtual void OnBackPressed()
        {
            if (Cancelable)
                Cancel();
        }

        public void Cancel()
        {
            if (!IsShowing)
                return;
            Dismiss();
            _onCancel?.OnCancel(this);
        }

        public Button GetButton(int whichButton) => _buttons.TryGetValue((DialogButtonType) whichButton, out var button) ? button : null;

        public class Builder : Java.Lang.Object
        {
            private readonly AlertDialog _dialog = new AlertDialog();

            public Builder(Context context)
            {
                _dialog._owner = context as Activity;
            }

            public Builder SetTitle(string title) { _dialog.Title = title; return this; }

            public Builder SetMessage(string message) { _dialog.Message = message; return this; }

            public Builder SetCancelable(bool cancelable) { _dialog.Cancelable = cancelable; return this; }

            public Builder SetView(Android.Views.View view) { _dialog.View = view; return this; }

            public Builder SetPositiveButton(string text, IDialogInterfaceOnClickListener listener) => SetButton(DialogButtonType.Positive, text, listener);

            public Builder SetNegativeButton(string text, IDialogInterfaceOnClickListener listener) => SetButton(DialogButtonType.Negative, text, listener);

            public Builder SetOnCancelListener(IDialogInterfaceOnCancelListener listener) { _dialog._onCancel = listener; return this; }

            private Builder SetButton(DialogButtonType which, string text, IDialogInterfaceOnClickListener listener)
            {
                var dialog = _dialog;
                _dialog._buttons[which] = new Button(text, () =>
                {
                    // Here the dialog is dismissed before the listener runs; on Android the
                    // button's click listener runs first and the dismiss follows.
                    dialog.Dismiss();
                    listener?.OnClick(dialog, (int) which);
                });
                return this;
            }

            /// <summary>
            /// Create returns the same dialog every time, whereas Android's Builder builds a new
            /// dialog on each call.
            /// </summary>
            public AlertDialog Create() => _dialog;
        }
    }
}
