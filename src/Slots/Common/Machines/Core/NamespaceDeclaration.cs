// WheelMiniGame190 imports Slots.Common.Machines.Core and uses no type of it; this declares the namespace so the
// import resolves.
namespace Slots.Common.Machines.Core
{
}
