// Stands in for Com.Facebook.Share.Model.ShareOpenGraphAction: an Open Graph action, its type and values.
using System.Collections.Generic;

namespace Com.Facebook.Share.Model
{
    /// <summary>
    /// Objects and strings go into separate dictionaries, so one key can hold both, where the SDK
    /// keeps all values in one bundle.
    /// </summary>
    public class ShareOpenGraphAction : Java.Lang.Object
    {
        public string ActionType { get; private set; }

        public Dictionary<string, Java.Lang.Object> Objects { get; } = new Dictionary<string, Java.Lang.Object>();

        public Dictionary<string, string> Strings { get; } = new Dictionary<string, string>();

        public class Builder : Java.Lang.Object
        {
            private readonly ShareOpenGraphAction _action = new ShareOpenGraphAction();

            public Builder SetActionType(string actionType) { _action.ActionType = actionType; return this; }
            public Builder PutObject(string key, ShareOpenGraphObject value) { _action.Objects[key] = value; return this; }
            public Builder PutString(string key, string value) { _action.Strings[key] = value; return this; }
            public ShareOpenGraphAction Build() => _action;
        }
    }
}
