/*
 * Extends the shared jackpot component so that jackpot values are driven by server-reported
 * average bets instead of the raw bet. Initialize reads a denomination threshold from the start
 * response. ParseProgressiveStates refreshes the average bets from each spin response, and GetBet
 * reads that list, choosing the first or last entry by comparing the current feature value with
 * the threshold. Bet changes refresh the jackpots only when the total bet actually differs from
 * the last one seen.
 */
using System.Collections.Generic;
using System.Linq;
using TelmeRia.Core.BaseGame;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Slot.Events.BetEvents;
using TelmeRia.Slot.Slot.Slot125;
using TelmeRia.Slot.Slot.Slot125.Jackpot;
using TelmeRia.Slot.Slot.Slot211;
using TelmeRia.Slot.SlotCommon.Slot125.Config;
using Monosyne;
using Monosyne.Components;
using Monosyne.Scene.V3;
using Slots.Common.ShiftedCounter;

namespace TelmeRia.Slot.Slot.Slot237.Jackpot
{
    internal partial class Slot237JackpotComponent : Slot211JackpotComponent
    {
        private double _denominationBet;
        private IReadOnlyList<double> _averageBets;

        public Slot237JackpotComponent(IList<int> jackpotProgressiveIds, IJackpotConfig slotConfig) 
            : base(jackpotProgressiveIds, slotConfig)
        {
        }

        public override void Initialize()
        {
            base.Initialize();

            // The last entry of the denomination feature is the threshold id; its bet value is
            // what GetBet compares the current feature value against.
            var denominationFeature = StartGameResponse.GetDenominationFeature().Last();
            _denominationBet = MachineEnvironment.BetManager.GetBetValue(denominationFeature);

            // Startup passes false to StartJackpotsAnimations, where a bet change passes true.
            UpdateJackpots(false);
            StartJackpotsAnimations(false);
        }

        protected override LineCells GetCountingLine(CellPropsProvider cellPropsProvider, AbstractNode jpHolder, ContainerNode counterHolder, BitmapTextNode sample)
        {
            // Clones enough text cells for every digit plus the visible characters on both sides
            // of the counter.
            var clonedTexts = GetClonedTexts(sample, counterHolder, DigitsCount + JackpotConfig.VisibleCharactersLeft + JackpotConfig.VisibleCharactersRight);

            return new Slot237LineCells(counterHolder.BoundingRect.Size(), sample.BoundingRect.Size(), JackpotConfig.JackpotShiftDuration, clonedTexts, cellPropsProvider);
        }

        protected override double GetBet()
        {
            // A feature value below the threshold picks the first average bet, any other value the
            // last; the result is scaled by the line count, so an average of 2 over 20 lines gives
            // 40.
            return (MachineEnvironment.BetManager.FeatureValue < _denominationBet ? _averageBets.First() : _averageBets.Last()) * MachineEnvironment.BetManager.LinesCount;
        }

        protected override void ParseProgressiveStates(SpinResponse spinResult, bool onStart = false)
        {
            base.ParseProgressiveStates(spinResult, onStart);

            _averageBets = spinResult.GetAverageBetFeature().Select(x => x.AverageBet).ToList();
        }

        public override void Handle(BetChanged message)
        {
            // Ignores repeated events for an unchanged total bet; LastTotalBet is stored only
            // after the jackpots have been refreshed.
            if (LastTotalBet == message.TotalBet)
                return;

            UpdateJackpots(false);
            StartJackpotsAnimations(true);

            LastTotalBet = message.TotalBet;
        }

        protected override CellPropsProvider GetCellPropsProvider()
        {
            // Adds a 0.2 shift for cells showing the character '1' on top of the base cell
            // properties.
            return base.GetCellPropsProvider().WithCellShift('1', 0.2f);
        }
    }
}
