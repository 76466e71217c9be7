// Stands in for Android.Content.IDialogInterfaceOnClickListener: told of a click on a dialog's button.
namespace Android.Content
{
    public interface IDialogInterfaceOnClickListener : Android.Runtime.IJavaObject
    {
        void OnClick(IDialogInterface dialog, int which);
    }
}
