using Monosyne.Actions.Interval;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Slot.Actions.Lines;
using TelmeRia.Slot.Actions.Lines.Animations;

namespace TelmeRia.Slot.Slot.Slot30
{
    /// <summary>
    /// The scatter win's animation of a pick-game machine: the icons shown are the pick game's scatter
    /// icon (its ScatterType), not the slot params' scatter icons.
    /// </summary>
    internal class PickOnScatterAnimationComponent : ScatterAnimationComponent
    {
        private readonly ScatterType _scatterType;

        public PickOnScatterAnimationComponent(ScatterType scatterType)
        {
            _scatterType = scatterType;
        }

        protected override AbstractIntervalAction BuildScatterLineAnimation(SpinResponse response)
        {
            return new ScatterLineAction(MachineEnvironment.ReelEngine, response.ViewReels, response.WinLines, MachineEnvironment.LineModel,
                                         MachineEnvironment.LineRenderObject, GetRegularSpinConfig(), LineAnimationName, GetRegularSoundModel().GetWinSound(),
                                         GetRegularSoundModel().GetStartSpinSound(), new[] { _scatterType.IconId });
        }
    }
}
