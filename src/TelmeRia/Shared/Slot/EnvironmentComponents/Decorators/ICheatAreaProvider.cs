/*
 * Exposes a cheat area object; it is a different interface from the ICheatAreaProvider that
 * returns per-reel cheats.
 */
namespace TelmeRia.Shared.Slot.EnvironmentComponents.Decorators
{
    public interface ICheatAreaProvider
    {
        TelmeRia.Slot.CheatArea.AbstractCheatArea CheatArea { get; }
    }
}
