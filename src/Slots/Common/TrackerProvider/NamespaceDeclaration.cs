// MiniGame124 imports Slots.Common.TrackerProvider and uses no type of it; this declares the namespace so the
// import resolves.
namespace Slots.Common.TrackerProvider
{
}
