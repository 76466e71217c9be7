using System;
using Com.Facebook;

namespace Facebook.XA.Callbacks
{
    /// <summary>
    /// Runs the given action once the SDK reports it is initialized.
    /// </summary>
    public class InitializeCallback : Java.Lang.Object, FacebookSdk.IInitializeCallback
    {
        private readonly Action _initialized;

        public InitializeCallback(Action initialized)
        {
            _initialized = initialized;
        }

        public void OnInitialized()
        {
            _initialized();
        }
    }
}
