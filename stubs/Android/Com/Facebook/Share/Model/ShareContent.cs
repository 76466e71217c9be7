// Stands in for Com.Facebook.Share.Model.ShareContent: what a share dialog shares.
namespace Com.Facebook.Share.Model
{
    public abstract class ShareContent : Java.Lang.Object
    {
    }
}
