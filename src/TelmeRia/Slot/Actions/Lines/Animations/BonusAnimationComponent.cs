using System.Linq;
using Monosyne.Actions.Interval;
using TelmeRia.Core.ReelNetAPI;

namespace TelmeRia.Slot.Actions.Lines.Animations
{
    /// <summary>
    /// The bonus win's animations on the game state machine: the reel stops of the spin that lands
    /// it, then the bonus icons shown (see BonusLineAction).
    /// </summary>
    public class BonusAnimationComponent : BaseSpinAnimationComponent
    {
        public override void Initialize()
        {
            base.Initialize();
            GameStateMachine.MakeRequestToStopBonus.SetLazyAnimation<SpinResponse>(response => CreateSlotStopAction(response));
            GameStateMachine.StopToBonus.SetLazyAnimation<SpinResponse>(response => CreateBonusAnimation(response));
        }

        protected virtual AbstractIntervalAction CreateBonusAnimation(SpinResponse response)
        {
            return new BonusLineAction(MachineEnvironment.ReelEngine, response.ViewReels, response.WinLines, MachineEnvironment.LineModel,
                                       MachineEnvironment.LineRenderObject, GetRegularSpinConfig(), LineAnimationName, GetRegularSoundModel().GetWinSound(),
                                       MachineEnvironment.SlotParams.BonusIcons.Select(icon => icon.IconIndex).ToList());
        }
    }
}
