// Stands in for the Telrania SDK binding's Java enum com.telrania.sdk.mediation.AdType.
using System;
using Android.Runtime;
using Java.Interop;

namespace Com.Telrania.Sdk.Mediation
{
    [Register("com/telrania/sdk/mediation/AdType", DoNotGenerateAcw = true)]
    public sealed class AdType : Java.Lang.Enum
    {
        private static readonly JniPeerMembers _members = new XAPeerMembers("com/telrania/sdk/mediation/AdType", typeof(AdType));

        internal AdType(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        public override JniPeerMembers JniPeerMembers => _members;
    }
}
