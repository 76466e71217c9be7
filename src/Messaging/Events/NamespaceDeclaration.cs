// The lobby's overlay controllers (008 OverlayController, Xmas4OverlayController) import Messaging.Events and use no
// type of it, and no part declares it; this declares the namespace so the imports resolve.
namespace Messaging.Events
{
}
