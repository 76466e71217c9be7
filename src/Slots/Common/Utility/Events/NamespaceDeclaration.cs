// XBlastTutorialPopup imports Slots.Common.Utility.Events and uses no type of it; this declares the namespace so
// the import resolves.
namespace Slots.Common.Utility.Events
{
}
