// Stands in for Com.Facebook.Share.Sharer.Result: the post a share made.
namespace Com.Facebook.Share
{
    public class SharerResult : Java.Lang.Object
    {
        private SharerResult()
        {
        }

        public string PostId { get; private set; }
    }
}
