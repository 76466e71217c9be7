// 010 (MiniGame177, MiniGame214) imports TelmeRia.Slot.Events.MiniGameEvents and uses no type of it; this declares the namespace so the import resolves.
namespace TelmeRia.Slot.Events.MiniGameEvents
{
}
