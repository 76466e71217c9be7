// Stands in for Android.Runtime.JniHandleOwnership: who releases a handle handed to a managed peer.
namespace Android.Runtime
{
    public enum JniHandleOwnership
    {
        DoNotTransfer = 0,
        TransferLocalRef = 1,
        TransferGlobalRef = 2,
    }
}
