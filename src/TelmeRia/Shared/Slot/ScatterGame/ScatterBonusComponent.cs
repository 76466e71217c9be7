using TelmeRia.Slot.Components.ProgressPanel;

namespace TelmeRia.Shared.Slot.ScatterGame
{
    /// <summary>
    /// The scatter bonus component Slot112's scatter pay extends: it plays the scatter bonus when the game state
    /// machine enters its scatter state, as FreeSpinsOrMinigameScatterComponent does; the subclass handles the
    /// bonus's result itself.
    /// </summary>
    internal class ScatterBonusComponent : FreeSpinsOrMinigameScatterComponent
    {
        public ScatterBonusComponent(ISlotBonus scatterBonus) : base(scatterBonus)
        {
        }
    }
}
