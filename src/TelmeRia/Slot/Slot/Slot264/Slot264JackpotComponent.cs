/*
 * Drives the jackpot display for this slot on top of the Slot204 jackpot component. The jackpot
 * count comes from the jackpot icons config, and static multipliers are read from the game pay
 * table by icon id. On each run it parses progressive states from the current stop response,
 * updates the jackpots and starts their animations.
 */
using TelmeRia.Core;
using TelmeRia.Shared.Popups;
using TelmeRia.Shared.Slot.SlotCommon.Slot264;
using TelmeRia.Slot.Common.Denomination;
using TelmeRia.Slot.ReelNetAPI;
using TelmeRia.Slot.Slot.Slot204.Jackpot;
using TelmeRia.Slot.SlotCommon.Slot125.Config;
using Slots.Common.API.Model.Machine;
using Slots.Common.StagesBase;
using XLog;

namespace TelmeRia.Slot.Slot.Slot264
{
    internal class Slot264JackpotComponent : Slot204JackpotComponent
    {
        private readonly IJackpotIconsConfig _jackpotIconsConfig;

        protected override int JackpotsCount => _jackpotIconsConfig.JackpotCount;
        protected override string JackpotCheckpointName => "COLLECT_TOTAL_BET_MULTIPLIER_TO_CALCULATE_SPIN_RESULT";

        public Slot264JackpotComponent(
            IJackpotConfig jackpotConfig,
            IJackpotIconsConfig jackpotIconsConfig,
            IMachineOpenPopupManager machineOpenPopupManager,
            IStageHolder stageHolder)
            : base(
                jackpotConfig,
                machineOpenPopupManager,
                stageHolder)
        {
            _jackpotIconsConfig = jackpotIconsConfig;
        }

        protected override void InitializeStaticJackpots()
        {
            var jackpotIds = _jackpotIconsConfig.IconJackpotIds;
            var payTable = MachineEnvironment.ResponseWrapper.GameResponse.payTable;

            for (var i = 0; i < jackpotIds.Count; i++)
            {
                // Item i gets the pay-table price of the i-th jackpot icon id, so JackpotItems
                // needs at least as many entries as there are ids.
                JackpotItems[i].Multiplier = DenominationHelper.GetIconPrice(payTable, jackpotIds[i]);
            }
        }

        public override void Run(Awaiter<bool> awaiter)
        {
            var currentResponse = GameStateMachine.Stop.CurrentResponse;
            var prevResponse = GameStateMachine.Stop.PreviousResponse;

            // True only on the stop where a respin sequence has just ended with no free spins or
            // respins left, e.g. previous respin count 1 and current count 0. In that case
            // UpdateJackpots is passed false.
            var lockOnTransition = currentResponse.FreeSpins.Count == 0 && currentResponse.ReSpinCount == 0
                                   && prevResponse.ReSpinCount > 0;

            ParseProgressiveStates(currentResponse);
            UpdateJackpots(!lockOnTransition);
            // Animations are started with true while free spins or respins are still active.
            StartJackpotsAnimations(currentResponse.FreeSpins.Count > 0 || currentResponse.ReSpinCount > 0);
        }

        protected override void UpdateMegaLock(double bet, bool forced = false)
        {
            //Nothing to do
        }
    }
}
