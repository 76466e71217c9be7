// Stands in for Android.Content.IDialogInterface: a dialog, as its listeners see it.
namespace Android.Content
{
    public interface IDialogInterface : Android.Runtime.IJavaObject
    {
        void Cancel();

        void Dismiss();
    }
}
