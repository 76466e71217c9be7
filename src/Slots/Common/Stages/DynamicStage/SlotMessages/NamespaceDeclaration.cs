// Slot256BuilderModule imports Slots.Common.Stages.DynamicStage.SlotMessages and uses no type of it; this
// declares the namespace so the import resolves.
namespace Slots.Common.Stages.DynamicStage.SlotMessages
{
}
