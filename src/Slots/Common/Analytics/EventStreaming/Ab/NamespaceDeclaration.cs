// AppsFlyerAndroidService imports Slots.Common.Analytics.EventStreaming.Ab and uses no type of it; this declares the namespace so the
// import resolves.
namespace Slots.Common.Analytics.EventStreaming.Ab
{
}
