// CleopatraFooter, CleopatraFooterComponent and others import Slots.Common.Scene.Dials and use no type of it;
// this declares the namespace so the import resolves.
namespace Slots.Common.Scene.Dials
{
}
