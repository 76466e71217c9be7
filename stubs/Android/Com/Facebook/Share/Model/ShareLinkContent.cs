// Stands in for Com.Facebook.Share.Model.ShareLinkContent: a link to share, with its title, text and image.
using Android.Net;

namespace Com.Facebook.Share.Model
{
    /// <summary>
    /// The empty ShareContent base carries none of the SDK's hashtag, place or people fields. Build
    /// returns the Builder's one instance, unlike the SDK's new copy.
    /// </summary>
    public class ShareLinkContent : ShareContent
    {
        public string ContentTitle { get; private set; }
        public string ContentDescription { get; private set; }
        public Uri ImageUrl { get; private set; }
        public Uri ContentUrl { get; private set; }

        public class Builder : Java.Lang.Object
        {
            private readonly ShareLinkContent _content = new ShareLinkContent();

            public Builder SetContentTitle(string title) { _content.ContentTitle = title; return this; }
            public Builder SetContentDescription(string description) { _content.ContentDescription = description; return this; }
            public Builder SetImageUrl(Uri imageUrl) { _content.ImageUrl = imageUrl; return this; }
            public Builder SetContentUrl(Uri contentUrl) { _content.ContentUrl = contentUrl; return this; }
            public ShareLinkContent Build() => _content;
        }
    }
}
