/*
 * Attaches the regular spin's animations to the game state machine in Initialize, after caching
 * the wild, bonus and scatter icon indexes that the line animation needs. The start, stop and line
 * animations are given as lambdas, and the virtual factories let a subclass replace any of them.
 * Auto spins differ only in the spin config.
 */
using System.Collections.Generic;
using System.Linq;
using Monosyne.Actions.Interval;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Core.Sounds;

namespace TelmeRia.Slot.Actions.Lines.Animations
{
    /// <summary>
    /// The regular spin's animations on the game state machine: the spin start when a request is
    /// made from idle, the reel stops when the answer comes, and the win lines after the stop
    /// (the auto-spin variant while auto spins run).
    /// </summary>
    public class RegularSpinAnimationComponent : BaseSpinAnimationComponent
    {
        /// <summary>
        /// Filled in Initialize from SlotParams; they are null before that, and Initialize always
        /// leaves them non-null.
        /// </summary>
        protected List<int> _wildsIconsIndexes;
        protected List<int> _bonusIconsIndexes;
        protected List<int> _scatterIconsIndexes;

        public override void Initialize()
        {
            base.Initialize();
            // Read once here, so later changes to SlotParams' icon lists are not seen by the line
            // animations.
            _wildsIconsIndexes = GetIconIndexes(MachineEnvironment.SlotParams.WildIcons);
            _bonusIconsIndexes = GetIconIndexes(MachineEnvironment.SlotParams.BonusIcons);
            _scatterIconsIndexes = GetIconIndexes(MachineEnvironment.SlotParams.ScatterIcons);

            GameStateMachine.IdleToMakeRequest.SetLazyAnimation(() => CreateStartSpinAnimation());
            GameStateMachine.MakeRequestToStopRegularSpin.SetLazyAnimation<SpinResponse>(response => CreateSlotStopAction(response));
            // IsAutospins is read inside the lambda, so it reflects the state when the animation
            // is built, not at Initialize.
            GameStateMachine.StopToRegularSpin.SetLazyAnimation<SpinResponse>(response => MachineEnvironment.SlotState.IsAutospins
                ? CreateAutoSpinsLineAnimation(response, GetRegularSoundModel())
                : CreateLineAnimation(response, GetRegularSoundModel()));
        }

        protected virtual AbstractIntervalAction CreateStartSpinAnimation()
        {
            return new StartSpinAction(MachineEnvironment.ReelEngine, MachineEnvironment.AnticipatorActivator?.FirstOrDefault(),
                                       MachineEnvironment.GameConfig.AnticipationConfig, MachineEnvironment.LineRenderObject,
                                       GetRegularSoundModel().GetStartSpinSound(), GetRegularSpinConfig());
        }

        /// <summary>
        /// Only the win sound of the given sound model is used.
        /// </summary>
        protected virtual AbstractIntervalAction CreateLineAnimation(SpinResponse response, IReelSoundModel soundModelFactory)
        {
            return new RegularSpinLineAction(MachineEnvironment.ReelEngine, response.ViewReels, response.WinLines, MachineEnvironment.LineModel,
                                             MachineEnvironment.LineRenderObject, GetRegularSpinConfig(), LineAnimationName, _wildsIconsIndexes,
                                             _bonusIconsIndexes, _scatterIconsIndexes, soundModelFactory.GetWinSound());
        }

        /// <summary>
        /// Auto spins show the lines at the free-spin pace.
        /// </summary>
        protected virtual AbstractIntervalAction CreateAutoSpinsLineAnimation(SpinResponse response, IReelSoundModel soundModelFactory)
        {
            // Identical to CreateLineAnimation except for the spin config.
            return new RegularSpinLineAction(MachineEnvironment.ReelEngine, response.ViewReels, response.WinLines, MachineEnvironment.LineModel,
                                             MachineEnvironment.LineRenderObject, MachineEnvironment.GameConfig.FreeSpinConfig, LineAnimationName,
                                             _wildsIconsIndexes, _bonusIconsIndexes, _scatterIconsIndexes, soundModelFactory.GetWinSound());
        }

        private static List<int> GetIconIndexes(IEnumerable<ReelsEngine.IconDescr> icons)
        {
            // Turns icon descriptors into their IconIndex values: descriptors with indexes 3 and 8
            // give [3, 8], and a null list gives an empty one.
            return icons?.Select(icon => icon.IconIndex).ToList() ?? new List<int>();
        }
    }
}
