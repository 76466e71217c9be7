// The parts import TelmeRia.Shared.Slot.ScatterGame where they use none of its types (DefaultGraphicsSlotParams);
// its one type, AbstractScatterGame, waits on QueueExecuterMessager. This declares the namespace so the imports resolve.
namespace TelmeRia.Shared.Slot.ScatterGame
{
}
