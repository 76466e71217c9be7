/*
 * Keeps an in-game jackpot panel in step with the progressive states the server returns. On game
 * init it restores pools and total-bet multipliers once, and on each new request it pushes the
 * latest pool values. On a bet change it passes the new total bet, so the panel can show pool plus
 * bet times multiplier. Responses whose progressive state count differs from the panel's jackpot
 * count are ignored.
 */
using System.Collections.Generic;
using System.Linq;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Shared.Managers;
using Monosyne.Components;
using ReelsEngine.V2ToV3Migration;
using Slots.Common;
using Slots.Common.API.Model.Machine;
using Slots.Common.Machines;
using Slots.Common.Managers;
using Slots.Common.Network;

namespace TelmeRia.Slot.Components.InnerJackpot
{
  internal class InnerJackpotComponent : ListenerSlotComponent, IListener<Events.BetEvents.BetChanged>
  {
    protected readonly int _jackpotsCount;
    protected readonly List<string> _jackpotNames;
    
    private GameFeatureManager _betManager;

    public InnerJackpotPanel Panel { get; protected set; }

    public InnerJackpotComponent(int jackpotsCount, List<string> jackpotNames)
    {
      _jackpotsCount = jackpotsCount;
      _jackpotNames = jackpotNames;
    }
    
    public override void Initialize()
    {
      // The init handler removes itself on its first call, so the restore step runs only once.
      GameStateMachine.InitGame.ParamedEntered += InitGameOnParamedEntered;
      GameStateMachine.MakeRequest.ParamedEntered += MakeRequestOnParamedEntered;
      _betManager = MachineEnvironment.BetManager;
      
      InitializeJackpotPanel();
    }

    protected virtual void InitializeJackpotPanel()
    {
      Panel = new InnerJackpotPanel(
        MachineEnvironment.SlotScene,
        MachineEnvironment.CancellationTokenSource,
        _jackpotsCount,
        _jackpotNames);
      Panel.Initialize();
    }
    
    private void MakeRequestOnParamedEntered(SpinResponse current, SpinResponse previous)
    {
      // Reads the Stop state's current response rather than the handler's arguments, so pools come
      // from the last completed spin.
      UpdatePrizePools(GameStateMachine.Stop.CurrentResponse);
    }

    private void InitGameOnParamedEntered(SpinResponse current, SpinResponse previous)
    {
      GameStateMachine.InitGame.ParamedEntered -= InitGameOnParamedEntered;

      UpdateRestoredJackpot(current);
    }

    public virtual void Handle(Events.BetEvents.BetChanged message)
    {
      Panel.SetTotalBet(message.TotalBet);
    }

    private void UpdatePrizePools(SpinResponse current)
    {
      var progressiveStates = GetProgressiveStates(current);
      
      if (progressiveStates != null)
        Panel.SetPrizePools(progressiveStates.Select(x => (long) x.coinsPrizePool).ToArray());
    }

    protected virtual List<ProgressiveState> GetProgressiveStates(SpinResponse current)
    {
      var progressiveStates = (List<ProgressiveState>) current?.ProgressiveStates;
      // A length mismatch returns null, so the panel's arrays, sized by JackpotCount, are only
      // given arrays of matching length.
      return progressiveStates == null || progressiveStates.Count != Panel.JackpotCount
        ? null
        : progressiveStates;
    }

    private void UpdateRestoredJackpot(SpinResponse current)
    {
      var progressiveStates = GetProgressiveStates(current);

      if (progressiveStates == null)
        return;
      
      var totalBet = _betManager.TotalFeatureValue;
      var prizePools = progressiveStates.Select(x => (long)x.coinsPrizePool).ToArray();
      // Each state must carry a COLLECT_TOTAL_BET_MULTIPLIER_PRIZE checkpoint, since First throws
      // otherwise; its value is truncated to int, e.g. 25.7 becomes 25.
      var multipliers = progressiveStates
        .Select(x => x.checkpoints.First(y => y.winType == "COLLECT_TOTAL_BET_MULTIPLIER_PRIZE")).Select(x => (int) x.ValueAsDouble()).ToArray();
      
      Panel.SetMultipliers(multipliers, totalBet, prizePools);
    }

    public override void Unsubscribe()
    {
      if (GameStateMachine != null)
        GameStateMachine.MakeRequest.ParamedEntered -= MakeRequestOnParamedEntered;

      base.Unsubscribe();
    }
  }
}
