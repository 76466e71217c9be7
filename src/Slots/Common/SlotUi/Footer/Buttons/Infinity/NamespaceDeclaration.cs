// Parts import Slots.Common.SlotUi.Footer.Buttons.Infinity and no part declares it; this declares the namespace so the imports resolve.
namespace Slots.Common.SlotUi.Footer.Buttons.Infinity
{
}
