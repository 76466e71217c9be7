using System.Linq;
using Monosyne.Actions.Interval;
using TelmeRia.Core.ReelNetAPI;

namespace TelmeRia.Slot.Actions.Lines.Animations
{
    /// <summary>
    /// The scatter win's animations on the game state machine: the reel stops of the spin that
    /// lands it, then the scatter icons shown (see ScatterLineAction).
    /// </summary>
    public class ScatterAnimationComponent : BaseSpinAnimationComponent
    {
        public override void Initialize()
        {
            base.Initialize();
            GameStateMachine.MakeRequestToStopScatter.SetLazyAnimation<SpinResponse>(response => CreateSlotStopAction(response));
            GameStateMachine.StopToScatter.SetLazyAnimation<SpinResponse>(response => BuildScatterLineAnimation(response));
        }

        protected virtual AbstractIntervalAction BuildScatterLineAnimation(SpinResponse response)
        {
            return new ScatterLineAction(MachineEnvironment.ReelEngine, response.ViewReels, response.WinLines, MachineEnvironment.LineModel,
                                         MachineEnvironment.LineRenderObject, GetRegularSpinConfig(), LineAnimationName, GetRegularSoundModel().GetWinSound(),
                                         GetRegularSoundModel().GetStartSpinSound(), MachineEnvironment.SlotParams.ScatterIcons.Select(icon => icon.IconIndex));
        }
    }
}
