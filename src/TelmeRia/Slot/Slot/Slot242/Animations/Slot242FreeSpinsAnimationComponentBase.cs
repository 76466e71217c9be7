/*
 * Runs the Slot242 respin flow on top of the scaled multi-engine free-spin component and leaves
 * each visual step to subclasses. Run compares the respin counts of the previous and current
 * responses to decide whether respins start, stop or were retriggered, and awaits the matching
 * step. After that it always sticks icons, updates pig counters and removes substituted icons
 * before it releases the caller's awaiter. Reel stops run in parallel on all engines, and every
 * engine uses the same spin config and sound model given by the caller.
 */
using Monosyne.Actions.Interval;
using System.Collections.Generic;
using System.Threading.Tasks;
using TelmeRia.Slot.MultiEngine;
using TelmeRia.Shared.Slot.RespinsSlot;
using TelmeRia.Core.BaseGame;
using TelmeRia.Core.BaseGame.Config;
using TelmeRia.Core.BaseGame.GameStateMachine;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Core;
using System;
using TelmeRia.Core.BaseGame.Sound;
using TelmeRia.Core.Sounds;
using TelmeRia.Minigame.Animations;
using TelmeRia.Slot.Actions.Stop;
using TelmeRia.Slot.Components;
using TelmeRia.Slot.Slot.Slot189;
using TelmeRia.Slot.Slot.Slot242;
using TelmeRia.Slot.Components.LandingAnimator;
using TelmeRia.Slot.MultiEngine.Actions.Lines;
using TelmeRia.Slot.MultiEngine.Actions.Scale;
using TelmeRia.Slot.SlotCommon.Slot242;

namespace TelmeRia.Slot.Slot.Slot242.Animations;

internal abstract class Slot242FreeSpinsAnimationComponentBase : MultiEngineScaleFreeSpinAnimationComponent, IRunnerComponent
{
    private readonly IList<ILandingAnimator> _landingAnimators;
    protected readonly int _regularEngineIndex;

    private IRespinsStateMachine<SpinResponse> _stateMachine;

    protected Slot242FreeSpinsAnimationComponentBase(
        IList<ILandingAnimator> landingAnimators,
        Slot242Config slotConfig)
    {
        _landingAnimators = landingAnimators;
        _regularEngineIndex = slotConfig.Regular.RegularEngineIndex;
    }

    protected override IGameStateMachine<SpinResponse> GetStateMachineInternal()
    {
        // Stores the respins state machine in _stateMachine and returns the same instance as the
        // game state machine.
        return _stateMachine = MachineEnvironment.GetGameStateMachine<IRespinsStateMachine<SpinResponse>>();
    }

    /// <summary>
    /// Steps awaited by Run: StartRespinsAsync on entry, StopRespinsAsync on exit,
    /// RetriggerRespinsAsync with the plus-spin animation, and StickIconsAsync on every run.
    /// </summary>
    protected abstract Task StartRespinsAsync(int count);
    protected abstract Task RetriggerRespinsAsync(AbstractIntervalAction animation);
    protected abstract Task StopRespinsAsync();
    protected abstract Task StickIconsAsync();

    /// <summary>
    /// Unlike the regular-spin builders, this passes false and a null sound where they pass true
    /// and the anticipation sound.
    /// </summary>
    protected override AbstractIntervalAction CreateSlotStopAction(SpinResponse response, ISpinConfig spinConfig,
        IReelSoundModel soundModel)
    {
        BaseLandingAnimator.ProcessResponse(GameStateMachine.Stop, _landingAnimators);
        return MultiEngineUtils.CreateActicipationAllEnginesParallelAction(_reelEngines, _gameConfigs, i =>
            new SequentialAnticipatedSlotStopActionWithLandingAnimation(i, _reelEngines[i], _responseHolder.SubViewReels[i],
                spinConfig, _gameConfigs[i].AnticipationConfig, soundModel,
                MachineEnvironment.AnticipatorActivator[i], _landingAnimators, false, null));
    }

    #region Respins states animations

    private AbstractIntervalAction RespinsToMakeRequestAnimation(SpinResponse current)
    {
        UpdateCounterPanel(current.ReSpinCount + ReSpinCountCorrection, true);
        return CreateStartSpinAnimation(_gameConfigs[_regularEngineIndex].FreeSpinConfig);
    }

    protected abstract AbstractIntervalAction GetStartRespinsAction();

    private AbstractIntervalAction MakeRequestToStopBeginRespinsAnimation(SpinResponse current)
    {
        return CreateSlotStopAction(current, _gameConfigs[_regularEngineIndex].RegularSpinConfig,
            GetRegularSoundModel());
    }

    private AbstractIntervalAction StopToBeginRespinsAnimation(SpinResponse current) =>
        CreateStartSpinAnimation(_gameConfigs[_regularEngineIndex].FreeSpinConfig);

    private AbstractIntervalAction MakeRequestToStopRespinsAnimation(SpinResponse current, SpinResponse previous)
    {
        var freeSpinInterrupted = FreeSpinWasNotInterrupted(current, previous);

        var config = freeSpinInterrupted
            ? _gameConfigs[_regularEngineIndex].FreeSpinConfig
            : _gameConfigs[_regularEngineIndex].RegularSpinConfig;

        var soundModel = freeSpinInterrupted
            ? MachineEnvironment.FreeSpinSoundModel
            : GetRegularSoundModel();

        return CreateSlotStopAction(current, config, soundModel);
    }

    private AbstractIntervalAction StopToRespinsAnimation(SpinResponse current) =>
        CreateStartSpinAnimation(_gameConfigs[_regularEngineIndex].FreeSpinConfig);

    #endregion

    private AbstractIntervalAction StopToEndRespinsAnimation(SpinResponse current) =>
        new EmptyIntervalAction(0f);

    /// <summary>
    /// Takes a reference on the caller's awaiter first and releases it only after every step,
    /// including the common steps that run whichever branch applied or none, so the caller waits
    /// for the whole sequence. The branches are exclusive and are checked in order.
    /// </summary>
    public async void Run(Awaiter<bool> awaiter)
    {
        awaiter.AddRef();

        // Start: the previous response had no respins, the current one has some and is not a
        // bonus. For example, 0 then 3 calls StartRespinsAsync(3). A bonus response going from 0
        // to 3 matches no branch and only reaches the common steps.
        if (!CurrentResponse.IsBonus && PreviousResponse.ReSpinCount == 0 && CurrentResponse.ReSpinCount > 0)
        {
            await StartRespinsAsync(CurrentResponse.ReSpinCount);
        }
        else if (PreviousResponse.ReSpinCount > 0 && CurrentResponse.ReSpinCount == 0)
        {
            // Stop: respins ran on the previous response and the count is now 0, for example 1
            // then 0.
            await StopRespinsAsync();
        }
        else if (CurrentResponse.ReSpinCount > 0 && PreviousResponse.ReSpinCount > 0 &&
                 CurrentResponse.ReSpinCount >= PreviousResponse.ReSpinCount)
        {
            // Retrigger: both counts are positive and not decreasing, for example 2 then 3; a
            // normal countdown such as 3 then 2 skips this. The animation plays only if
            // Slot189Helper.GetIcons finds at least one icon that IsPlusSpinIcon accepts.
            var icons = Slot189Helper.GetIcons(CurrentResponse, IsPlusSpinIcon);

            if (icons.Count > 0)
                await RetriggerRespinsAsync(GetPlusSpinWinAnimation(icons));
        }

        await StickIconsAsync();

        UpdatePigCounters();
        RemoveSubstitutedIcons();

        awaiter.Release();
    }

    protected abstract AbstractIntervalAction
        GetRespinsRecoveryAnimation(SpinResponse current);

    protected abstract AbstractIntervalAction
        GetRespinsFinalAnimation();

    protected abstract AbstractIntervalAction GetPlusSpinWinAnimation(
        IReadOnlyList<IconIndex> icons);

    protected abstract AbstractIntervalAction GetStartIconAnimationAndSubstitute(
        ReelEngine reelEngine,
        IconIndex icon,
        string animation);

    protected abstract void UpdateCounterPanel(int respinCount, bool playSound);

    protected abstract void UpdatePigCounters();
    protected abstract void RemoveSubstitutedIcons();
    protected abstract int ReSpinCountCorrection { get; }
    /// <summary>
    /// Predicate passed to Slot189Helper.GetIcons in Run to pick the icons that trigger the
    /// retrigger animation.
    /// </summary>
    protected abstract Func<int, bool> IsPlusSpinIcon { get; }
}
