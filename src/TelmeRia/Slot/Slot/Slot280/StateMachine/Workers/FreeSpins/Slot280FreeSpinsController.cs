/*
 * Runs the free spins lifecycle for this slot: begin, retrigger, end and recovery after a restart.
 * Begin and end read the base-game mode, the free-spins mode and the game zone win index from the
 * current spin response. They copy reels between the two modes at that index, switch the active
 * mode, swap music and show a blocking popup. Begin and recovery publish Started and end publishes
 * Ended through the event aggregator. Recovery reads the stored start-game response and restores
 * the free-spins mode without copying reels or showing a popup. Three named super free spins
 * conditions choose between super and regular popups and music.
 */
using TelmeRia.Core.EventArgs.FreeSpins;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Shared.Popups;
using TelmeRia.Shared.Slot.EnvironmentComponents.Decorators;
using TelmeRia.Shared.Slot.Events;
using TelmeRia.Shared.Slot.FreeSpinsLogic.Start;
using TelmeRia.Shared.Slot.FreeSpinsLogic.Start.Configuration;
using TelmeRia.Shared.Slot.FreeSpinsLogic.Start.Data;
using TelmeRia.Slot.Common.Infra;
using TelmeRia.Slot.Slot.Slot280.Config.Regular;
using TelmeRia.Slot.Slot.Slot280.Music;
using TelmeRia.Slot.Slot.Slot280.Popups.EndFreeSpins;
using TelmeRia.Slot.Slot.Slot280.Popups.RetriggerFreeSpins;
using TelmeRia.Slot.Slot.Slot280.Popups.StartFreeSpins;
using TelmeRia.Slot.Slot.Slot280.ReelCopier;
using TelmeRia.Slot.Slot.Slot280.SelectGame;
using TelmeRia.Slot.Slot.Slot280.SlotSwitcher;
using TelmeRia.Slot.Slot.Slot280.SlotSwitcher.SlotModes;
using TelmeRia.Slot.Slot.Slot280.SlotSwitcher.SlotModes.ModeHolders;
using Monosyne;
using Slots.Common;
using Slots.Common.BlockingAction;
using Slots.Common.Helpers;
using System;
using System.Threading;
using System.Threading.Tasks;
using XLog;
using TelmeRia.Core.Conditions;
using TelmeRia.Slot.Slot.Slot280.StateMachine.Workers;
using static TelmeRia.Core.EventArgs.FreeSpins.Base;

namespace TelmeRia.Slot.Slot.Slot280.StateMachine.Workers.FreeSpins
{
  internal class Slot280FreeSpinsController
  {
    private static readonly Logger Log = LogManager.Default.GetLogger(nameof(Slot280FreeSpinsController));
    private readonly IFramePulse _framePulse;

    private readonly Slot280ReelCopier _reelCopier;
    private readonly ISlot280RegularConfig _regularConfig;
    private readonly IEventAggregator _eventAggregator;
    
    private readonly ISlot280SlotSwitcherController _switcher;
    
    private readonly Slot280BaseGameModeHolder _baseGameModeHolder;
    private readonly Slot280FreeSpinsModeHolder _freeSpinsModeHolder;

    private readonly Slot280SelectGameController _selectGameController;
    private readonly IResponseProvider<SpinResponse> _responseProvider;
    private readonly IStartGameResponseProvider _startGameResponseProvider;
    
    private readonly IMachineOpenPopupManager _machineOpenPopupManager;
    private readonly IFreeSpinCalculator _freeSpinCalculator;
    private readonly IFreeSpinsStartDataProvider _dataProvider;

    private readonly Slot280GameMusicController _musicController;
    private readonly ISlotStateProvider _slotStateProvider;

    /// <summary>
    /// These conditions are looked up by name once, in the constructor, and checked each time they
    /// are used, so they reflect state at call time.
    /// </summary>
    private readonly ICondition _startSuperFreeSpinsCondition;
    private readonly ICondition _activeSuperFreeSpinsCondition;
    private readonly ICondition _endSuperFreeSpinsCondition;

    public Slot280FreeSpinsController(IFramePulse framePulse, Slot280ReelCopier reelCopier, ISlot280RegularConfig regularConfig, IEventAggregator eventAggregator, ISlot280SlotSwitcherController switcher, Slot280BaseGameModeHolder baseGameModeHolder, Slot280FreeSpinsModeHolder freeSpinsModeHolder, Slot280SelectGameController selectGameController, IResponseProvider<SpinResponse> responseProvider, IStartGameResponseProvider startGameResponseProvider, IMachineOpenPopupManager machineOpenPopupManager, IFreeSpinCalculator freeSpinCalculator, IFreeSpinsStartDataProvider dataProvider, Slot280GameMusicController musicController, ISlotStateProvider slotStateProvider, IConditionProvider conditionProvider)
    {
      _framePulse = framePulse;
      _reelCopier = reelCopier;
      _regularConfig = regularConfig;
      _eventAggregator = eventAggregator;
      _switcher = switcher;
      _baseGameModeHolder = baseGameModeHolder;
      _freeSpinsModeHolder = freeSpinsModeHolder;
      _selectGameController = selectGameController;
      _responseProvider = responseProvider;
      _startGameResponseProvider = startGameResponseProvider;
      _machineOpenPopupManager = machineOpenPopupManager;
      _freeSpinCalculator = freeSpinCalculator;
      _dataProvider = dataProvider;
      _musicController = musicController;
      _slotStateProvider = slotStateProvider;
      _startSuperFreeSpinsCondition = conditionProvider.GetCondition<ICondition>("IsSuperFreeSpinsStarted");
      _activeSuperFreeSpinsCondition = conditionProvider.GetCondition<ICondition>("IsSuperFreeSpinsActive");
      _endSuperFreeSpinsCondition = conditionProvider.GetCondition<ICondition>("IsSuperFreeSpinsEnded");
    }

    #region BeginFreeSpins

    /// <summary>
    /// The order matters: reels are copied into the free-spins mode and the select-game button is
    /// hidden before the switch. Base music fades out before the start popup, and the free-spins
    /// music starts only after the popup closes.
    /// </summary>
    public async Task BeginFreeSpinsAsync(CancellationToken token)
    {
      SpinResponse response = _responseProvider.Current;
      
      Slot280GameMode bgMode = _baseGameModeHolder.GetModeFromServerResponse(response);
      Slot280GameMode fsMode = _freeSpinsModeHolder.GetModeFromServerResponse(response);
      
      // The same zone index also sets where ReelCopier copies, so begin and end copy the same
      // zone.
      int slotIndex = response.GetGameZoneWinIndexFeature().Index;
      
      Log.Info($"BeginFreeSpinsAsync: bgMode={bgMode}, fsMode={fsMode}, slotIndex={slotIndex}");
      
      // Copies from the base-game mode into the free-spins mode. EndFreeSpinsAsync makes the
      // reverse call with the arguments swapped.
      _reelCopier.CopyReels(bgMode, fsMode, slotIndex);
      
      _selectGameController.SetSelectGameButtonVisible(false);
      
      await _switcher.ActivateFreeSpinsAsync(fsMode, token);

      _musicController.StopAllMusicWithFade();

      // WithCancellation lets the token end the wait even if the popup task itself does not react
      // to it.
      await ShowFreeSpinsStartPopupAsync(fsMode, token).WithCancellation(token);
      
      // The "started" condition is checked here, while recovery checks the "active" one, because
      // recovery resumes spins that are already under way.
      if (_startSuperFreeSpinsCondition.IsSatisfied())
      {
        _musicController.PlaySuperFreeSpinsMusic();
      }
      else
      {
        _musicController.PlayFreeSpinsMusic();
      }

      // Started carries 0, the response's TotalFreeSpins, the number of entries in its FreeSpins
      // list and its free spin mode id.
      _eventAggregator.SendMessage(new Started(
        0, 
        response.TotalFreeSpins, 
        _responseProvider.Current.FreeSpins.Count, 
        _responseProvider.Current.freeSpinModeId
      ));
    }
    #endregion

    #region RetriggerFreeSpins
    
    /// <summary>
    /// A retrigger only shows the retrigger popup; modes, reels and music are left as they are.
    /// </summary>
    public Task RetriggerFreeSpinsAsync(CancellationToken token) => ShowFreeSpinsRetriggerPopupAsync(token);

    #endregion

    #region EndFreeSpins

    /// <summary>
    /// Tears free spins down in the reverse order of BeginFreeSpinsAsync. It waits, shows the end
    /// popup and publishes Ended and PopupIsClosed, then copies reels back to the base-game mode
    /// and switches to it. The select-game button comes back only after that switch.
    /// </summary>
    public async Task EndFreeSpinsAsync(CancellationToken token)
    {
      var response = _responseProvider.Current;
      
      Slot280GameMode bgMode = _baseGameModeHolder.GetModeFromServerResponse(response);
      Slot280GameMode fsMode = _freeSpinsModeHolder.GetModeFromServerResponse(response);
      
      int slotIndex = response.GetGameZoneWinIndexFeature().Index;
      
      Log.Info($"EndFreeSpinsAsync: bgMode={bgMode}, fsMode={fsMode}, slotIndex={slotIndex}");
      
      // WinboxUpdateDelay is waited only when the last response has a positive win; at zero win
      // the popup opens at once.
      if (response.WinAmount > 0)
      {
        await Monosyne.GameTimer.Wait(_regularConfig.WinboxUpdateDelay, _framePulse, token).WithCancellation(token);
      }

      _musicController.StopAllMusicWithFade();

      await ShowFreeSpinsEndPopupAsync(fsMode, token).WithCancellation(token);

      _eventAggregator.SendMessage<Ended>();
      _eventAggregator.SendMessage<SlotEvents.PopupIsClosed>();
      
      _reelCopier.CopyReels(fsMode, bgMode, slotIndex);

      // Base-game music is restarted here only during autospins; otherwise no music is started by
      // this method after the fade.
      if (_slotStateProvider.IsAutospins)
      {
        _musicController.PlayBaseGameMusic();
      }

      await _switcher.ActivateBaseGameAsync(bgMode, token);
      _selectGameController.SetSelectGameButtonVisible(true);
    }

    #endregion

    #region RecoveryFreeSpins

    /// <summary>
    /// Rebuilds free spins state from the start-game response instead of the current spin response.
    /// It uses the non-async ActivateFreeSpins and returns a completed task, so callers can await
    /// it like the other entry points.
    /// </summary>
    public Task RecoveryFreeSpinsAsync(CancellationToken token)
    {
      SpinResponse response = _startGameResponseProvider.Response.SpinResponse;
      
      // Started is published first, before the button is hidden and the mode is switched.
      _eventAggregator.SendMessage(new Started(
        0, 
        response.TotalFreeSpins, 
        response.FreeSpins.Count, 
        response.freeSpinModeId
      ));

      _selectGameController.SetSelectGameButtonVisible(false);
      
      Slot280GameMode fsMode = _freeSpinsModeHolder.GetModeFromServerResponse(response);
      
      Log.Info($"RecoveryFreeSpinsAsync: fsMode={fsMode}");
      
      _switcher.ActivateFreeSpins(fsMode);
      
      if (_activeSuperFreeSpinsCondition.IsSatisfied())
      {
        _musicController.PlaySuperFreeSpinsMusic();
      }
      else
      {
        _musicController.PlayFreeSpinsMusic();
      }
      
      return Task.CompletedTask;
    }
    
    #endregion

    /// <summary>
    /// Builds the start popup data from the current and previous responses. If there is no previous
    /// response, the first value falls back to 0 spins.
    /// </summary>
    private Task ShowFreeSpinsStartPopupAsync(Slot280GameMode mode, CancellationToken token)
    {
      SpinResponse current = _responseProvider.Current;
      SpinResponse previous = _responseProvider.Previous;
      // The calculator compares current and previous to get the number of free spins that the
      // popup displays.
      int freeSpinsQuantity = _freeSpinCalculator.CalculateFreeSpinsQuantity(current, previous);
      Slot280StartFreeSpinDto dto = new Slot280StartFreeSpinDto(previous?.CurrentFreeSpins ?? 0,
        current.TotalFreeSpins,
        freeSpinsQuantity,
        current.freeSpinModeId, 
        mode);
      
      if (_startSuperFreeSpinsCondition.IsSatisfied())
      {
        return ShowStartSuperFreeSpinsPopupAsync(dto, token);
      }
      
      return ShowStartFreeSpinsPopupAsync(dto, token);
    }
    
    /// <summary>
    /// This and the super variant below differ only in the popup controller type; both block on
    /// PopupActivated.
    /// </summary>
    private Task ShowStartFreeSpinsPopupAsync(Slot280StartFreeSpinDto dto, CancellationToken token) =>
      _machineOpenPopupManager.OpenPopupAsync<Slot280FreeSpinsStartPopupController, Slot280StartFreeSpinDto, Monosyne.Unit>(
        dto,
        token,
        BlockingActionCommandType.PopupActivated,
        true);
      
    private Task ShowStartSuperFreeSpinsPopupAsync(Slot280StartFreeSpinDto dto, CancellationToken token) =>
      _machineOpenPopupManager.OpenPopupAsync<Slot280SuperFreeSpinsStartPopupController, Slot280StartFreeSpinDto, Monosyne.Unit>(
        dto,
        token,
        BlockingActionCommandType.PopupActivated,
        true);

      /// <summary>
      /// Unlike the start popup, the retrigger popup takes its data from the free spins start data
      /// provider instead of building a DTO here.
      /// </summary>
      private Task ShowFreeSpinsRetriggerPopupAsync(CancellationToken token) => _machineOpenPopupManager
        .OpenPopupAsync<Slot280FreeSpinsRetriggerPopupController, FreeSpinStartDto, Monosyne.Unit>(
          _dataProvider.GetData(),
          token,
          BlockingActionCommandType.PopupActivated,
          true);

    /// <summary>
    /// The end DTO includes whether the super free spins "ended" condition holds, so one popup
    /// controller serves both variants. It blocks on PopupIsClosed, not on PopupActivated like the
    /// other popups.
    /// </summary>
    private Task ShowFreeSpinsEndPopupAsync(Slot280GameMode mode, CancellationToken token)
    {
      SpinResponse response = _responseProvider.Current;
      
      Slot280EndFreeSpinDto dto = new(
        response.FreeSpinsAmount, 
        response.TotalFreeSpins, 
        response.freeSpinModeId,
        mode,
        _endSuperFreeSpinsCondition.IsSatisfied());
      
      return _machineOpenPopupManager
        .OpenPopupAsync<Slot280FreeSpinsEndPopupController, Slot280EndFreeSpinDto, Monosyne.Unit>(
          dto,
          token,
          BlockingActionCommandType.PopupIsClosed,
          true);
    }

  }
}
