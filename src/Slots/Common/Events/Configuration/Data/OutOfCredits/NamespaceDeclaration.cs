// Slot1BuilderModule imports Slots.Common.Events.Configuration.Data.OutOfCredits and uses no type of it; this
// declares the namespace so the import resolves.
namespace Slots.Common.Events.Configuration.Data.OutOfCredits
{
}
