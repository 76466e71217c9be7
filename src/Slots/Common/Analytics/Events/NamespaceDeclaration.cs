// AppsFlyerAndroidService imports Slots.Common.Analytics.Events and uses no type of it; this declares the namespace so the
// import resolves.
namespace Slots.Common.Analytics.Events
{
}
