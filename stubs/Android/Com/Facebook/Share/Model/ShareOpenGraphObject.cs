// Stands in for Com.Facebook.Share.Model.ShareOpenGraphObject: an Open Graph object's properties.
using System.Collections.Generic;

namespace Com.Facebook.Share.Model
{
    /// <summary>
    /// Takes only strings, with none of the SDK's int, boolean or other setters.
    /// </summary>
    public class ShareOpenGraphObject : Java.Lang.Object
    {
        public Dictionary<string, string> Properties { get; } = new Dictionary<string, string>();

        public class Builder : Java.Lang.Object
        {
            private readonly ShareOpenGraphObject _object = new ShareOpenGraphObject();

            public Builder PutString(string key, string value) { _object.Properties[key] = value; return this; }
            public ShareOpenGraphObject Build() => _object;
        }
    }
}
