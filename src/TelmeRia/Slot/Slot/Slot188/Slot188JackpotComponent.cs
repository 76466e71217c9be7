/*
 * Adapts Slot171JackpotComponent for the bingo slot. Each jackpot value is the prize pool plus a
 * bet multiplied by a multiplier read from progressive checkpoints. After every update, the
 * current values are broadcast as BingoJackpotsUpdated. Bet changes are ignored. Jackpot items
 * return to their default states on bonus jackpot change and win, and after AfterJackpotWin.
 */
using System.Collections.Generic;
using System.Linq;
using TelmeRia.Core.NRE.ModuleManager.Modules.MetaGame;
using TelmeRia.Core.NRE.ModuleManager.Modules.MetaGame.Mystery;
using TelmeRia.Slot.Slot.Slot125.Jackpot;
using TelmeRia.Slot.Slot.Slot171;
using TelmeRia.Slot.Slot.Slot177;
using TelmeRia.Slot.SlotCommon.Slot125.Config;

using TelmeRia.Slot.SlotCommon.Slot171;
using TelmeRia.Slot.SlotCommon.Slot188;
using Slots.Common;
using Slots.Common.API.Model.Machine;

namespace TelmeRia.Slot.Slot.Slot188
{
   internal class Slot188JackpotComponent : Slot171JackpotComponent, IListener<Slot188Events.AfterJackpotWin>
   {
      public Slot188JackpotComponent(IList<int> jackpotProgressiveIds, IJackpotConfig slotConfig)
         : base(jackpotProgressiveIds, slotConfig)
      {
      }

      /// <summary>
      /// Scans every checkpoint, so the last COLLECT_AVG_BET_MULTIPLIER_PRIZE one wins: values 2
      /// then 5 give 5. With none, the multiplier stays 1.
      /// </summary>
      protected override double GetMultiplier(ProgressiveState state)
      {
         double multiplier = 1;
         foreach (ProgressiveCheckpoint checkpoint in state.checkpoints)
         {
            if (checkpoint.winType == "COLLECT_AVG_BET_MULTIPLIER_PRIZE")
            {
               multiplier = checkpoint.ValueAsDouble();
            }
         }
         return multiplier;
      }

      /// <summary>
      /// Left empty so a bet change does not trigger the base jackpot reaction.
      /// </summary>
      public override void Handle(Events.BetEvents.BetChanged message)
      {
      }

      public override void Handle(Slot171Events.BonusJackpotChange message)
      {
         SetJackpotItemsToState(message.JackpotId, "idle", "default");
      }
      public override void Handle(Slot171Events.BonusJackpotWin message)
      {
         // Items are reset to idle/default first, then the base win handling runs on top of that
         // state.
         base.Handle(new Slot171Events.BonusJackpotChange(message.JackpotId));
         base.Handle(message);
      }

      public void Handle(Slot188Events.AfterJackpotWin message)
      {
         SetJackpotItemsToState("default");
      }

      protected override void UpdateJackpots(bool onSpin)
      {
         base.UpdateJackpots(onSpin);
         foreach (Slot125JackpotPanelItem item in JackpotItems)
         {
            // A drop below the previous value is repaired so PrevValue sits one delta under
            // CurValue: CurValue 1000 with delta 100 gives PrevValue 900.
            if (item.CurValue < item.PrevValue)
            {
               item.PrevValue = item.CurValue - JackpotConfig.JackpotCountingDelta;
            }
         }
         
         var jackpotValues = new List<double>(JackpotItems.Select(x => x.CurValue));
         MachineEnvironment.EventAggregator.SendMessage(new Slot188Events.BingoJackpotsUpdated(jackpotValues));
      }

      protected override double GetJackpotValue(int jackpotIndex, double prizePool, double multiplier)
      {
         int id = JackpotItems[jackpotIndex].ProgressiveId;
         // Single throws unless exactly one progressive state has this id.
         ProgressiveState progressiveState = SpinResult.progressiveStates.Single(x => x.id == id);
         double bet = progressiveState.betValue;
         // A non-positive progressive bet falls back to bet value times lines. With bet 2, 25
         // lines, pool 1000 and multiplier 3, the result is 1000 + 50 × 3 = 1150.
         if (bet <= 0)
         {
            bet = SpinResult.bet.value * SpinResult.linesCount;
         }
         return prizePool + bet * multiplier;
      }
   }
}
