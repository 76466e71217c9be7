// AndroidParamsMapper imports Slots.Android.Common.Events and uses no type of it; this declares the
// namespace so the import resolves.
namespace Slots.Android.Common.Events
{
}
