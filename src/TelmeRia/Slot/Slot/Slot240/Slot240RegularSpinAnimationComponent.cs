/*
 * Builds the Slot240 regular-spin reel stop as one series action across all engines, placed after
 * the pan-zoom part. Each engine gets a Slot147SlotStopAction with its own sub view reels and the
 * spin config chosen for the current state from its own game config. It also gets its own
 * anticipation config and activator, the shared landing animators and the anticipation sound.
 */
using System.Collections.Generic;
using Monosyne.Actions.Interval;
using Monosyne.Components;
using Monosyne.Scene.V3;
using ReelsEngine.V2ToV3Migration;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Slot.Components.LandingAnimator;
using TelmeRia.Slot.MultiEngine;
using TelmeRia.Slot.MultiEngine.Actions.Lines;
using TelmeRia.Slot.Slot.Slot147.Animations.Actions;

namespace TelmeRia.Slot.Slot.Slot240;

internal class Slot240RegularSpinAnimationComponent : MultiEngineRegularSpinAnimationComponent
{
    private readonly IList<ILandingAnimator> _landingAnimators;
    private ISoundPlayerWrapper _anticipationSound;

    public Slot240RegularSpinAnimationComponent(IList<ILandingAnimator> landingAnimators)
    {
        _landingAnimators = landingAnimators;
    }

    public override void Initialize()
    {
        base.Initialize();
        // Initialize must run before CreateSlotStopAction, which passes this sound to every
        // engine's stop action.
        _anticipationSound = MachineEnvironment.SoundsScene.FindById<GameComponent>("anticipationStart").ToSoundWrapper();
    }

    protected override AbstractIntervalAction CreateSlotStopAction(SpinResponse r)
    {
        // The landing animators process the Stop state before the per-engine actions that share
        // them are built.
        BaseLandingAnimator.ProcessResponse(GameStateMachine.Stop, _landingAnimators);
        return MultiEngineUtils.CreateAnticipationAllEnginesSeriesAction(_reelEngines, _gameConfigs, i =>
            new Slot147SlotStopAction(i, _reelEngines[i], _responseHolder.SubViewReels[i],
                MultiEngineUtils.GetSpinConfig(_slotState, _gameConfigs[i]),
                _gameConfigs[i].AnticipationConfig, GetRegularSoundModel(),
                MachineEnvironment.AnticipatorActivator[i], _landingAnimators, true,
                _anticipationSound));
    }
}
