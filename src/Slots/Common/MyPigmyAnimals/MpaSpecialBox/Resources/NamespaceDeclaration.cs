// CraftingBoxPaymentPagePopup and CraftingBoxOutsideMachinePopup alias Slots.Common.MyPigmyAnimals.MpaSpecialBox.Resources
// and use no type of it; this declares the namespace so the aliases resolve.
namespace Slots.Common.MyPigmyAnimals.MpaSpecialBox.Resources
{
}
