// Stands in for the Telrania SDK binding's com.telrania.sdk.common.proguard.Keep: a marker that keeps a class
// from being stripped.
using Android.Runtime;

namespace Com.Telrania.Sdk.Common.Proguard
{
    [Register("com/telrania/sdk/common/proguard/Keep", "", "Com.Telrania.Sdk.Common.Proguard.IKeepInvoker")]
    public interface IKeep : IJavaObject
    {
    }
}
