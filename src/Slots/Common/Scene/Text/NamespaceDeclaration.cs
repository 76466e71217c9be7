// XBlastGameSmallWinPopup, XBlastTutorialPopup import Slots.Common.Scene.Text and use no type of it; this
// declares the namespace so the import resolves.
namespace Slots.Common.Scene.Text
{
}
