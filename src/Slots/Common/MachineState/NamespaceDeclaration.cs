// BingoController imports Slots.Common.MachineState and uses no type of it; this declares the namespace so the
// import resolves.
namespace Slots.Common.MachineState
{
}
