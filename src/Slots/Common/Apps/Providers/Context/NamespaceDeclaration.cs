// Slot83RespinRequestor imports Slots.Common.Apps.Providers.Context and uses no type of it; this declares the
// namespace so the import resolves.
namespace Slots.Common.Apps.Providers.Context
{
}
