// Slot256BuilderModule imports Slots.Common.ThirdParty.LogManager.Tools and uses no type of it; this declares
// the namespace so the import resolves.
namespace Slots.Common.ThirdParty.LogManager.Tools
{
}
