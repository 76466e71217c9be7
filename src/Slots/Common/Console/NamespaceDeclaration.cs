// Slot221InGameBonusController, Slot221InGameBonusProcessor and others import Slots.Common.Console and use no
// type of it; this declares the namespace so the import resolves.
namespace Slots.Common.Console
{
}
