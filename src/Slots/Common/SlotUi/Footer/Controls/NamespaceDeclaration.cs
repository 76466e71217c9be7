// BaseFooterComponent imports Slots.Common.SlotUi.Footer.Controls and uses no type of it; this
// declares the namespace so the import resolves.
namespace Slots.Common.SlotUi.Footer.Controls
{
}
