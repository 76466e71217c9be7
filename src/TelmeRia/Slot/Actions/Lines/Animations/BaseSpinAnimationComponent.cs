using System.Linq;
using Monosyne.Actions.Interval;
using TelmeRia.Core.BaseGame.Config;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Core.Sounds;
using TelmeRia.Slot.Actions.Stop;
using TelmeRia.Slot.Components;

namespace TelmeRia.Slot.Actions.Lines.Animations
{
    /// <summary>
    /// What the spin animation components share: the regular spin's config and sounds, the responses
    /// of the stop, and the reel stop built for a response (SlotStopAction with the machine's first
    /// anticipator).
    /// </summary>
    public abstract class BaseSpinAnimationComponent : SlotComponent
    {
        protected const string LineAnimationName = "repeated";

        /// <summary>
        /// The response the reels stop on, and the one before it.
        /// </summary>
        protected SpinResponse CurrentResponse => GameStateMachine.Stop.CurrentResponse;

        protected SpinResponse PreviousResponse => GameStateMachine.Stop.PreviousResponse;

        protected virtual ISpinConfig GetRegularSpinConfig()
        {
            return MachineEnvironment.GameConfig.RegularSpinConfig;
        }

        protected virtual IReelSoundModel GetRegularSoundModel()
        {
            return MachineEnvironment.RegularSpinSoundModel;
        }

        protected virtual AbstractIntervalAction CreateSlotStopAction(SpinResponse response)
        {
            return CreateSlotStopAction(response, GetRegularSpinConfig(), GetRegularSoundModel());
        }

        protected virtual AbstractIntervalAction CreateSlotStopAction(SpinResponse response, ISpinConfig spinConfig, IReelSoundModel soundModel)
        {
            return new SlotStopAction(MachineEnvironment.ReelEngine, response.ViewReels, spinConfig, MachineEnvironment.GameConfig.AnticipationConfig,
                                      soundModel, MachineEnvironment.AnticipatorActivator?.FirstOrDefault());
        }
    }
}
