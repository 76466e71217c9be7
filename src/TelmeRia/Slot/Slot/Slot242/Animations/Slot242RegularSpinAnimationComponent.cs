/*
 * Builds the Slot242 regular-spin reel stop as one parallel action across all engines, placed
 * after the pan-zoom part, and gives the stop-to-scatter transition a line animation. Each
 * engine's SequentialAnticipatedSlotStopActionWithLandingAnimation gets its own sub view reels and
 * its own state-selected spin config. It also gets its own anticipation config and activator, the
 * shared landing animators and the anticipation sound node found at initialization.
 */
using Monosyne.Actions.Interval;
using System.Collections.Generic;
using ReelsEngine.V2ToV3Migration;
using Slots.Common.Utils.Machines;
using Monosyne.Scene.V3;
using TelmeRia.Minigame.Animations;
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

internal class Slot242RegularSpinAnimationComponent : MultiEngineScaleRegularSpinAnimationComponent
{
    private readonly IList<ILandingAnimator> _landingAnimators;
    private SoundPlayerNode _anticipationSound;

    public Slot242RegularSpinAnimationComponent(IList<ILandingAnimator> landingAnimators)
    {
        _landingAnimators = landingAnimators;
    }

    public override void Initialize()
    {
        base.Initialize();
        _anticipationSound = MachineEnvironment.SoundsScene.FindById<AbstractNode>("anticipationStart").GetSound();
        // Registered as a factory, so the line animation is built from the Stop state's
        // CurrentResponse when the transition asks for it, not from the response present during
        // Initialize.
        GameStateMachine.StopToScatter.SetLazyAnimation(() => CreateLineAnimation(GameStateMachine.Stop.CurrentResponse, GetRegularSoundModel()));
    }

    protected override AbstractIntervalAction CreateSlotStopAction(SpinResponse response)
    {
        BaseLandingAnimator.ProcessResponse(GameStateMachine.Stop, _landingAnimators);
        return MultiEngineUtils.CreateActicipationAllEnginesParallelAction(_reelEngines, _gameConfigs, i =>
        {
            var spinConfig = MultiEngineUtils.GetSpinConfig(_slotState, _gameConfigs[i]);
            return new SequentialAnticipatedSlotStopActionWithLandingAnimation(i, _reelEngines[i], _responseHolder.SubViewReels[i],
                spinConfig, _gameConfigs[i].AnticipationConfig, GetRegularSoundModel(),
                MachineEnvironment.AnticipatorActivator[i], _landingAnimators, true,
                _anticipationSound.ToSoundWrapper());
        });
    }
}
