// Parts import Slots.Common.StagesBase.Events and no part declares it; this declares the namespace so the imports resolve.
namespace Slots.Common.StagesBase.Events
{
}
