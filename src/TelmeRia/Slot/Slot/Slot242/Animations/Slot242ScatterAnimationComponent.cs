/*
 * Builds the stop sequence for a scatter spin across all reel engines, with landing animation and
 * anticipation sound. Initialize resolves the anticipation sound once, so it must run before any
 * stop action is built. Each stop first feeds the stop response to the landing animators, then
 * creates one parallel stop action per engine after the partial pan-zoom.
 */
using Monosyne.Actions.Interval;
using System.Collections.Generic;
using ReelsEngine.V2ToV3Migration;
using Slots.Common.Utils.Machines;
using Monosyne.Scene.V3;
using TelmeRia.Slot.MultiEngine;
using TelmeRia.Core.BaseGame.Sound;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Core.Sounds;
using TelmeRia.Slot.Actions.Stop;
using TelmeRia.Slot.Slot.Slot242;
using TelmeRia.Slot.Components.LandingAnimator;
using TelmeRia.Slot.MultiEngine.Actions.Lines;
using TelmeRia.Slot.MultiEngine.Actions.Scale;

namespace TelmeRia.Slot.Slot.Slot242.Animations;

/// <summary>
/// Same stop sequence as the regular spin component, with the same anticipation sound.
/// </summary>
internal class Slot242ScatterAnimationComponent : MultiEngineScaleScatterAnimationComponent
{
    private readonly IList<ILandingAnimator> _landingAnimators;
    private SoundPlayerNode _anticipationSound;

    public Slot242ScatterAnimationComponent(IList<ILandingAnimator> landingAnimators)
    {
        _landingAnimators = landingAnimators;
    }

    public override void Initialize()
    {
        base.Initialize();
        // The sound is looked up by id in the sounds scene only here, so the field stays null
        // until Initialize has run.
        _anticipationSound = MachineEnvironment.SoundsScene.FindById<AbstractNode>("anticipationStart").GetSound();
    }

    protected override AbstractIntervalAction CreateSlotStopAction(SpinResponse response)
    {
        // The landing animators get the stop response before the engine actions are created, so
        // they see this spin's result.
        BaseLandingAnimator.ProcessResponse(GameStateMachine.Stop, _landingAnimators);
        // Each engine gets the spin config mapped from the current slot state; that lookup throws
        // if the state or config name is absent. It passes true and the anticipation sound, where
        // the free-spin component passes false and null.
        return MultiEngineUtils.CreateActicipationAllEnginesParallelAction
        (_reelEngines, _gameConfigs, i =>
            new SequentialAnticipatedSlotStopActionWithLandingAnimation(i, _reelEngines[i], _responseHolder.SubViewReels[i],
                MultiEngineUtils.GetSpinConfig(_slotState, _gameConfigs[i]),
                _gameConfigs[i].AnticipationConfig, GetRegularSoundModel(),
                MachineEnvironment.AnticipatorActivator[i], _landingAnimators, true,
                _anticipationSound.ToSoundWrapper()));
    }
}
