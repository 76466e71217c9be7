using Slots.Common.API.Model.Machine;

namespace TelmeRia.Slot.Slot.Slot159.Towers
{
    /// <summary>
    /// A tower's progress after a spin: the level reached (as in Slot159BaseTowerData), the top
    /// level (progressiveSize levels, so progressiveSize - 1), whether the progress went past the
    /// top, and whether the spin fired the jackpot.
    /// </summary>
    public class Slot159TowerSpinData : Slot159BaseTowerData
    {
        public int MaxLevelIndex { get; }
        public bool IsOverflow => CurrentLevelIndex > MaxLevelIndex;
        public bool IsJackpotActive { get; }

        public Slot159TowerSpinData(ProgressiveState state, bool isJackpotActive) : base(state)
        {
            MaxLevelIndex = state.progressiveSize - 1;
            IsJackpotActive = isJackpotActive;
        }
    }
}
