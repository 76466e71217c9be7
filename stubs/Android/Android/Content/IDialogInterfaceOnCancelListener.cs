// Stands in for Android.Content.IDialogInterfaceOnCancelListener: told that a dialog was cancelled.
namespace Android.Content
{
    public interface IDialogInterfaceOnCancelListener : Android.Runtime.IJavaObject
    {
        void OnCancel(IDialogInterface dialog);
    }
}
