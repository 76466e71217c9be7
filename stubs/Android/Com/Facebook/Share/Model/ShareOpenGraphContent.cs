// Stands in for Com.Facebook.Share.Model.ShareOpenGraphContent: an Open Graph action to share.
namespace Com.Facebook.Share.Model
{
    /// <summary>
    /// Build returns the Builder's one instance, unlike the SDK's Build, which makes a new object.
    /// </summary>
    public class ShareOpenGraphContent : ShareContent
    {
        public string PreviewPropertyName { get; private set; }
        public ShareOpenGraphAction Action { get; private set; }

        public class Builder : Java.Lang.Object
        {
            private readonly ShareOpenGraphContent _content = new ShareOpenGraphContent();

            public Builder SetPreviewPropertyName(string name) { _content.PreviewPropertyName = name; return this; }
            public Builder SetAction(ShareOpenGraphAction action) { _content.Action = action; return this; }
            public ShareOpenGraphContent Build() => _content;
        }
    }
}
