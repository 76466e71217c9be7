// Slot237IconReplaceRule imports Slots.Common.Presentation and uses no type of it; this
// declares the namespace so the import resolves.
namespace Slots.Common.Presentation
{
}
