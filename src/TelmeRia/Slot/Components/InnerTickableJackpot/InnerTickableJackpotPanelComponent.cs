/*
 * Connects a ticking jackpot panel to the slot's game flow. It builds the updater on Initialize,
 * restores multipliers and pools from the first init response, refreshes pools on every new
 * request, and rescales on a bet change. Entering a bonus pauses counting and the BonusFinished
 * message resumes it, while free spins dim the panel and their end shows it again. Pool arrays
 * come from the response's progressive states and are skipped while the panel is dimmed, unless a
 * caller forces them.
 */
using System.Threading;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Slot.Events.BetEvents;
using TelmeRia.Shared.Slot.Events;
using Monosyne;
using Monosyne.Scene.V3;
using Newtonsoft.Json;
using ReelsEngine.V2ToV3Migration;
using Slots.Common;
using Slots.Common.API.Model.Machine;
using Slots.Common.Machines;
using Slots.Common.Managers;

namespace TelmeRia.Slot.Components.InnerTickableJackpot
{
  internal class InnerTickableJackpotPanelComponent : ListenerSlotComponent, 
    IListener<BetChanged>, IListener<TelmeRia.Shared.Slot.Events.SlotEvents.BonusFinished>, IJackpotComponent
  {
    private readonly string[] _jackpotNames;
    private CancellationTokenSource _cancellationTokenSource;
    private InnerTickableJackpotUpdaterComponent _jackpotPanelUpdater;

    public InnerTickableJackpotPanelComponent(string[] jackpotNames)
    {
      _jackpotNames = jackpotNames;
    }

    public override void Load(SlotCommon.LoadContext context)
    {
      // The updater built in Initialize takes this source, so Load must have run first.
      _cancellationTokenSource = context.CancellationTokenSource;
    }
    
    public override void Initialize()
    {
      _jackpotPanelUpdater = new InnerTickableJackpotUpdaterComponent(MachineEnvironment.Game ,MachineEnvironment.SlotScene.BfSearch("jackpot"), MachineEnvironment.BetManager, _cancellationTokenSource);
      _jackpotPanelUpdater.Init(_jackpotNames);

      // The updater's constructor leaves counting paused, so Run only hooks the frame handler;
      // values appear after SetStartValues.
      _jackpotPanelUpdater.Run();
      GameStateMachine.InitGame.ParamedEntered += InitGameOnParamedEntered;
      GameStateMachine.MakeRequest.ParamedEntered += MakeRequestOnParamedEntered;
      // Both hooks pause counting when a bonus starts; only the BonusFinished message resumes it.
      GameStateMachine.MakeRequestToStopBonus.Finished += StartBonus;
      GameStateMachine.Bonus.Entering += StartBonus;
      MachineEnvironment.SlotState.StartFreeSpins += SlotStateOnStartFreeSpins;
      MachineEnvironment.SlotState.StopFreeSpins += SlotStateOnStopFreeSpins;
    }

    private void SlotStateOnStopFreeSpins(SpinResponse spinResponse)
    {
      SetActive(true);
    }

    private void SlotStateOnStartFreeSpins(SpinResponse spinResponse)
    {
      SetActive(false);
    }

    private void StartBonus()
    {
      _jackpotPanelUpdater.PauseCounting(true);
    }

    private void InitGameOnParamedEntered(SpinResponse current, SpinResponse previous)
    {
      GameStateMachine.InitGame.ParamedEntered -= InitGameOnParamedEntered;
      // Order matters: UpdateJackpot reads the multipliers, and SetStartValues reads the corrected
      // values that UpdateJackpot produces.
      UpdateMultipliers(current);
      JackpotsUpdate(current);
      _jackpotPanelUpdater.SetStartValues();
    }

    private void MakeRequestOnParamedEntered(SpinResponse current, SpinResponse previous)
    {
      // Uses the Stop state's current response, not the handler's arguments.
      JackpotsUpdate(GameStateMachine.Stop.CurrentResponse);
    }

    public void Handle(BetChanged message)
    {
      _jackpotPanelUpdater.CorrectJackpotOnBetChanged();
    }
    
    public void Handle(TelmeRia.Shared.Slot.Events.SlotEvents.BonusFinished message)
    {
      _jackpotPanelUpdater.PauseCounting(false);
    }

    private double[] GetCoinsPrizePools(SpinResponse response, bool allowWhenPanelDimmed = false)
    {
      var progressiveStates = GetProgressiveStates(response);

      // While dimmed, regular updates are ignored, so values fixed by UpdateJackpotToMax are not
      // overwritten; forced callers pass true.
      if (progressiveStates == null || (_jackpotPanelUpdater.PanelState == PanelState.Dimmed && !allowWhenPanelDimmed))
      {
        return null;
      }
      
      var coinsPrizePools = new double[progressiveStates.Count];
      for (var i = 0; i < progressiveStates.Count; i++)
      {
        coinsPrizePools[i] = progressiveStates[i].coinsPrizePool;
      }

      return coinsPrizePools;
    }

    private void JackpotsUpdate(SpinResponse current)
    {
      var coinsPrizePools = GetCoinsPrizePools(current);
      if (coinsPrizePools != null)
        _jackpotPanelUpdater.UpdateJackpot(coinsPrizePools);
    }

    /// <summary>
    /// Takes the current pools even when the panel is dimmed, snaps every display to its full value
    /// and leaves the panel dimmed.
    /// </summary>
    public void UpdateJackpotToMax()
    {
      var coinsPrizePools = GetCoinsPrizePools(GameStateMachine.Stop.CurrentResponse, true);
      if (coinsPrizePools != null)
        _jackpotPanelUpdater.UpdateJackpotToMax(coinsPrizePools);
    }

    private System.Collections.Generic.List<ProgressiveState> GetProgressiveStates(SpinResponse current)
    {
      return current == null ? null : (System.Collections.Generic.List<ProgressiveState>) current.ProgressiveStates;
    }

    private void UpdateMultipliers(SpinResponse current)
    {
      var progressiveStates = GetProgressiveStates(current);

      if (progressiveStates == null) 
        return;

      // A jackpot with no checkpoints or no matching checkpoint keeps multiplier 0, so its target
      // is just its pool.
      var multipliers = new double[progressiveStates.Count];
      for (var i = 0; i < progressiveStates.Count; i++)
      {
        var checkpoints = progressiveStates[i].checkpoints;
        if (checkpoints == null) continue;
        
      foreach (var checkpoint in checkpoints)
        {
          if (checkpoint.winType == "COLLECT_TOTAL_BET_MULTIPLIER_PRIZE")
          {
            multipliers[i] = checkpoint.ValueAsDouble();
            break;
          }
        }
      }

      _jackpotPanelUpdater.SetMultipliers(multipliers);
    }

    public long GetJackpotValue(int index)
    {
      return _jackpotPanelUpdater.GetJackpotValue(index);
    }

    public override void Unsubscribe()
    {
      if (MachineEnvironment.SlotState != null)
      {
        MachineEnvironment.SlotState.StartFreeSpins -= SlotStateOnStartFreeSpins;
        MachineEnvironment.SlotState.StopFreeSpins -= SlotStateOnStopFreeSpins;
      }

      if (GameStateMachine != null)
      {
        GameStateMachine.MakeRequestToStopBonus.Finished -= StartBonus;
        GameStateMachine.MakeRequest.ParamedEntered -= MakeRequestOnParamedEntered;
        GameStateMachine.Bonus.Entering -= StartBonus;
      }

      // The updater is null if Initialize has not run, hence the null-conditional call.
      _jackpotPanelUpdater?.Stop();

      base.Unsubscribe();
    }

    public void SetActive(bool isActive)
    {
      _jackpotPanelUpdater.SetActive(isActive);
    }

    public void ResetJackpotManually(int index)
    {
      var coinsPrizePools = GetCoinsPrizePools(GameStateMachine.Stop.CurrentResponse, true);
      
      if (coinsPrizePools == null)
        return;
      
      // E.g. pools [8000, 3000] with index 1 become [8000, 0], so jackpot 1 shows total bet times
      // its multiplier and the panel ends up dimmed.
      coinsPrizePools[index] = 0;
      _jackpotPanelUpdater.UpdateJackpotToMax(coinsPrizePools);
    }
  }
}
