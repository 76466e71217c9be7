// NewGameStateMachineComponent imports TelmeRia.Slot.SlotCommon.Slot57 and uses no type of it; the only file that
// declares it (Slot57FreeFallActionPlanBuilder) is out of the build, so this declares the namespace for the import.
namespace TelmeRia.Slot.SlotCommon.Slot57
{
}
