/*
 * Stops the reel engines one after another at the end of a regular spin. Each engine's action can
 * add an anticipation delay first: when "IsFrameAvailable" holds and this engine is the one picked
 * by the response's GameStage, it waits SuperFreeSpinsAnticipationLength. The action then plays
 * the reel stop sound and stops each reel with a landing animation and ReelStopDelay. Only the
 * last active engine waits for the whole slot to stop, and base music fades out unless autospins
 * are running. Around the stop sequence, smart fake reels are switched on for the anticipated
 * engine and then back to regular fake reels. Slot280RegularStopWorker just hands its work to this
 * controller.
 */
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using TelmeRia.Shared.Slot.MultiEngine;
using TelmeRia.Shared.Slot.WorkersInfra.Workers;
using TelmeRia.Slot.Actions;
using TelmeRia.Core.Conditions;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Core.Sounds;
using TelmeRia.Slot;
using TelmeRia.Slot.Actions.Sounds;
using TelmeRia.Slot.Common.Infra;
using TelmeRia.Slot.Components.LandingAnimator;
using TelmeRia.Slot.MultiEngine;
using TelmeRia.Slot.Slot.Slot280.Config.Regular;
using TelmeRia.Slot.Slot.Slot280.FakeReels;
using TelmeRia.Slot.Slot.Slot280.Music;
using TelmeRia.Slot.Slot.Slot280.SlotConfiguration;
using TelmeRia.Slot.Slot.Slot280.SlotSwitcher.SlotModes;
using TelmeRia.Slot.Slot.Slot280.SlotSwitcher.SlotModes.ModeHolders;
using Monosyne;
using Monosyne.Actions.Interval;
using Monosyne.Ext;
using Monosyne.Utils.Containers;
using Slots.Common.Utils;

namespace TelmeRia.Slot.Slot.Slot280.StateMachine.Workers.Regular
{
  internal class Slot280RegularStopController
  {
    private readonly IFramePulse _framePulse;
    private readonly ISlot280RegularConfig _regularConfig;
    private readonly IMultiReelEngine _multiReelEngine;
    private readonly IMultiEngineResponseHolder _responseHolder;
    private readonly IReelSoundModel _soundModel;
    private readonly IResponseProvider<SpinResponse> _responseProvider;
    private readonly ISlotStateProvider _slotStateProvider;
    private readonly IList<ILandingAnimator> _landingAnimators;
    private readonly Slot280GameMusicController _gameMusicProvider;
    private readonly Slot280BaseGameModeHolder _baseGameModeHolder;
    private readonly Slot280SlotConfigurator _slotConfigurator;
    private readonly Slot280FakeReelsController _fakeReelsController;
    private readonly ICondition _frameAvailableCondition;

    public Slot280RegularStopController(IFramePulse framePulse, ISlot280RegularConfig regularConfig, IMultiReelEngine multiReelEngine, IMultiEngineResponseHolder responseHolder, IReelSoundModel soundModel, IResponseProvider<SpinResponse> responseProvider, ISlotStateProvider slotStateProvider, IList<ILandingAnimator> landingAnimators, Slot280GameMusicController gameMusicProvider, Slot280BaseGameModeHolder baseGameModeHolder, Slot280SlotConfigurator slotConfigurator, Slot280FakeReelsController fakeReelsController, IConditionProvider conditionProvider)
    {
      _framePulse = framePulse;
      _regularConfig = regularConfig;
      _multiReelEngine = multiReelEngine;
      _responseHolder = responseHolder;
      _soundModel = soundModel;
      _responseProvider = responseProvider;
      _slotStateProvider = slotStateProvider;
      _landingAnimators = landingAnimators;
      _gameMusicProvider = gameMusicProvider;
      _baseGameModeHolder = baseGameModeHolder;
      _slotConfigurator = slotConfigurator;
      _fakeReelsController = fakeReelsController;
      _frameAvailableCondition = conditionProvider.GetCondition<ICondition>("IsFrameAvailable");
    }

    /// <summary>
    /// lastEngineIndex is computed once by StopSlotAsync and passed in, so every engine compares
    /// against the same value.
    /// </summary>
    private AbstractIntervalAction GetEngineStopAction(int engineIndex, int lastEngineIndex)
    {
      // A fresh fade action and delay action are made for each engine, because the builder
      // includes them in that engine's sequence only when their conditions pass.
      FadeStopSoundAction fadeStopSoundAction = new FadeStopSoundAction(_gameMusicProvider.GetBaseGameMusic());
      DelayAction delayAction = new DelayAction((float)_regularConfig.SuperFreeSpinsAnticipationLength);
      return new SlotStopActionBuilder(
        _multiReelEngine.ReelEngines[engineIndex], 
        _soundModel, BuildType.Multi)
        .AddCustomIf(delayAction, () => IsFrameAvailable(engineIndex))
        .AddReelStopSound()
        .AddReelStopAction((builder, reelIndex) => builder
          .AddLandingAnimation(_landingAnimators, engineIndex)
          .AddReelStop(_responseHolder.SubViewReels[engineIndex][reelIndex])
          .AddDelay(_regularConfig.ReelStopDelay),
          BuildType.Multi)
        .AddWaitSlotStopIf(() => engineIndex == lastEngineIndex)
        .AddCustomIf(fadeStopSoundAction, () => !_slotStateProvider.IsAutospins)
        .Build();
    }

    /// <summary>
    /// GameStage is 1-based: with GameStage 2, the engine index is taken from position 1 of the
    /// mode's engine list. GameStage must be between 1 and the list's count, or the indexer throws.
    /// </summary>
    private int GetAnticipatedEngineIndex()
    {
      SpinResponse current = _responseProvider.Current;
      Slot280GameMode fromServerResponse = _baseGameModeHolder.GetModeFromServerResponse(current);
      IList<int> modeEngineIndexes = _slotConfigurator.GetEngineIndexesByMode(fromServerResponse);
      int index = current.GameStage - 1;
      return modeEngineIndexes[index];
    }

    /// <summary>
    /// The &amp;&amp; short-circuits, so the anticipated engine is looked up only while the frame
    /// condition holds.
    /// </summary>
    private bool IsFrameAvailable(int engineIndex) =>
      _frameAvailableCondition.IsSatisfied() && GetAnticipatedEngineIndex() == engineIndex;

    private int GetLastEngineIndex() => _multiReelEngine.ReelEngines.LastIndexOf(x => x.Active);

    /// <summary>
    /// Does nothing unless the frame condition holds, so fake reels are touched only for the
    /// anticipated engine.
    /// </summary>
    private void SetSmartFakeReelsActive(bool isActive)
    {
      if (!_frameAvailableCondition.IsSatisfied())
      {
        return;
      }
      int anticipatedEngineIndex = GetAnticipatedEngineIndex();
      if (isActive)
      {
        _fakeReelsController.SetSmartFakeReels(anticipatedEngineIndex);
      }
      else
      {
        _fakeReelsController.SetRegularFakeReels(anticipatedEngineIndex);
      }
    }

    /// <summary>
    /// Landing animators process the current and previous responses, and smart fake reels are set,
    /// before the series action starts; regular fake reels come back after it completes.
    /// </summary>
    public async Task StopSlotAsync(CancellationToken token)
    {
      int lastEngineIndex = GetLastEngineIndex();
      // Series means each engine's full stop sequence finishes before the next engine's begins.
      AbstractIntervalAction stopAction = MultiEngineUtils.CreateAllEnginesSeriesAction(_multiReelEngine.ReelEngines, i => GetEngineStopAction(i, lastEngineIndex));
      BaseLandingAnimator.ProcessResponse(_responseProvider.Current, _responseProvider.Previous, _landingAnimators);
      SetSmartFakeReelsActive(isActive: true);
      await _framePulse.StartActionSafeAsync(stopAction, token);
      SetSmartFakeReelsActive(isActive: false);
    }
  }

  /// <summary>
  /// Adapts the stop controller to IWorker so a state machine can run it as one step.
  /// </summary>
  internal class Slot280RegularStopWorker : IWorker
  {
    private readonly Slot280RegularStopController _stopController;

    public Slot280RegularStopWorker(Slot280RegularStopController stopController) => _stopController = stopController;

    public Task DoWorkAsync(CancellationToken token) => _stopController.StopSlotAsync(token);
  }
}
