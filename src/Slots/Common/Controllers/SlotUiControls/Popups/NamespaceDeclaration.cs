// Slot277ScatterGameSelectionPopupController imports Slots.Common.Controllers.SlotUiControls.Popups and uses no
// type of it; this declares the namespace so the import resolves.
namespace Slots.Common.Controllers.SlotUiControls.Popups
{
}
