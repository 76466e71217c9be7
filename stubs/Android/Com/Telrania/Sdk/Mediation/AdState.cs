// Stands in for the Telrania SDK binding's Java enum com.telrania.sdk.mediation.AdState.
using System;
using Android.Runtime;
using Java.Interop;

namespace Com.Telrania.Sdk.Mediation
{
    [Register("com/telrania/sdk/mediation/AdState", DoNotGenerateAcw = true)]
    public sealed class AdState : Java.Lang.Enum
    {
        private static readonly JniPeerMembers _members = new XAPeerMembers("com/telrania/sdk/mediation/AdState", typeof(AdState));

        internal AdState(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        public override JniPeerMembers JniPeerMembers => _members;
    }
}
