// LantavexJourneyTopPanelUiControl, Slot112ProgressPanelComponent and others import Slots.Common.Components and
// use no type of it; this declares the namespace so the import resolves.
namespace Slots.Common.Components
{
}
