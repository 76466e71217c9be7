// The lobby's overlay controllers import Messaging.Events and use no type of it; this declares the namespace so
// the imports resolve.
namespace Messaging.Events
{
}
