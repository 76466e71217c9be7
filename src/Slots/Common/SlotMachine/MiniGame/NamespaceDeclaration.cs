// MiniGame101, MiniGame101WinProgress import Slots.Common.SlotMachine.MiniGame and use no type of it; this
// declares the namespace so the import resolves.
namespace Slots.Common.SlotMachine.MiniGame
{
}
