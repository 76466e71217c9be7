// Slot291Builder imports TelmeRia.Shared.Jackpots.Components and uses no type of it; no file declares it, so this declares the namespace for the import.
namespace TelmeRia.Shared.Jackpots.Components
{
}
