using TelmeRia.Slot.EnvironmentComponents;

namespace TelmeRia.Slot.CheatArea
{
    /// <summary>
    /// The reels' touch area of a slot with several reel engines: it lies over the icon holder of the engine
    /// it is given, named after the slot's icon holder with the engine's index (e.g. "_1").
    /// </summary>
    internal class MultiEngineReelsTouchAreaComponent : ReelsTouchAreaComponent
    {
        protected readonly int _cheatIconHolderIndex;

        protected override string CheatAreaPlaceholderTemplate =>
            $"{MachineEnvironment.SlotParams.ResourceConvention.IconsHolderName}_{_cheatIconHolderIndex}";

        public MultiEngineReelsTouchAreaComponent(int cheatIconHolderIndex)
        {
            _cheatIconHolderIndex = cheatIconHolderIndex;
        }
    }
}
