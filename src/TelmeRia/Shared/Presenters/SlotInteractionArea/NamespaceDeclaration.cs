// Slot260ExplosiveIconsController imports TelmeRia.Shared.Presenters.SlotInteractionArea and uses no type of it; this declares the namespace so the import resolves.
namespace TelmeRia.Shared.Presenters.SlotInteractionArea
{
}
