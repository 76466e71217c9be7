/*
 * Builds the stop and scatter-line animations of Slot137 scatter spins. A stop gives the stop
 * response to the landing animators, then builds one Slot137SlotStopAction per engine with the
 * regular sound model and runs them in parallel. The scatter-line animation plays one
 * Slot137ScatterLineAction on the machine's main reel engine and the whole response, then disables
 * the animation engine. Initialize must run before a stop so the anticipation sound is set.
 */
using System.Collections.Generic;
using System.Linq;
using Monosyne.Actions;
using Monosyne.Actions.Interval;
using Monosyne.Ext;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Core.Sounds;
using TelmeRia.Slot.Components.LandingAnimator;
using TelmeRia.Slot.MultiEngine;
using TelmeRia.Slot.MultiEngine.Actions.Lines;
using TelmeRia.Slot.Slot.Slot137.Animations.Actions;
using ReelsEngine.V2ToV3Migration;

namespace TelmeRia.Slot.Slot.Slot137.Animations
{
    /// <summary>
    /// Scatter spins of Slot137: the engines stop as in regular spins, and the scatter lines play
    /// before the animation engine is switched off, as in the free spins.
    /// </summary>
    public class Slot137ScatterAnimationComponent : MultiEngineScatterAnimationComponent
    {
        /// <summary>
        /// Used only to disable the animation engine once the scatter lines have ended.
        /// </summary>
        private readonly ISlot137AnimReelEngine _animReelEngine;
        protected readonly IList<ILandingAnimator> LandingAnimators;
        protected ISoundPlayerWrapper AnticipationSound;

        public Slot137ScatterAnimationComponent(ISlot137AnimReelEngine animReelEngine, IList<ILandingAnimator> landingAnimators)
        {
            _animReelEngine = animReelEngine;
            LandingAnimators = landingAnimators;
        }

        public override void Initialize()
        {
            base.Initialize();
            AnticipationSound = MachineEnvironment.SoundsScene.FindById<Monosyne.Scene.V3.AbstractNode>("anticipationStart").ToSoundWrapper();
        }

        protected override AbstractIntervalAction CreateSlotStopAction(SpinResponse response)
        {
            // Must run before the stop actions are built, since they share the animator list and
            // rely on the stop state it holds.
            BaseLandingAnimator.ProcessResponse(GameStateMachine.Stop, LandingAnimators);
            return MultiEngineUtils.CreateActicipationAllEnginesParallelAction(_reelEngines, _gameConfigs, i =>
                new Slot137SlotStopAction(i, _reelEngines[i], _responseHolder.SubViewReels[i],
                    _slotState.GetSpinConfig(_gameConfigs[i]), _gameConfigs[i].AnticipationConfig, GetRegularSoundModel(),
                    MachineEnvironment.AnticipatorActivator[i], LandingAnimators, true, AnticipationSound));
        }

        protected override AbstractIntervalAction BuildScatterLineAnimation(SpinResponse response)
        {
            // Uses the whole response's view reels and win lines, not the per-engine sub-results.
            // Scatter icon indexes are taken from SlotParams.ScatterIcons; icons with IconIndex 10
            // and 11 give the list [10, 11]. DisableAnimEngine runs only after the scatter line
            // action completes.
            return new SeriesAction(
                new Slot137ScatterLineAction(MachineEnvironment.ReelEngine, response.ViewReels, response.WinLines,
                    MachineEnvironment.LineModel, MachineEnvironment.LineRenderObject, GetRegularSpinConfig(), "repeated",
                    GetRegularSoundModel().GetWinSound(), GetRegularSoundModel().GetStartSpinSound(),
                    MachineEnvironment.SlotParams.ScatterIcons.Select(icon => icon.IconIndex).ToList()),
                _animReelEngine.DisableAnimEngine);
        }
    }
}
