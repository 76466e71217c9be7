/*
 * Starts the Slot190 bonus through an in-game bonus controller and announces a positive win once
 * the bonus finishes. GetStartParams reads the start-game response when restoring and the current
 * response otherwise. It marks the bonus as in-game when BonusRoom equals the configured id. For
 * any other room it attaches a ProgressiveBonus built from the sub-game id and that room.
 */
using System.Threading.Tasks;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Slot.Components.InGameBonus;
using TelmeRia.Slot.Slot.Slot190.Events;
using TelmeRia.Slot.Slot.Slot190.InGameBonus;
using TelmeRia.Shared.Slot.Components.StartBonus;
using Slots.Common.Machines;

namespace TelmeRia.Slot.Slot.Slot190
{
    internal class Slot190StartBonusComponent : InGameStartBonusComponent<Slot190BonusResult>
    {
        private readonly int _inGameBonusId;

        public Slot190StartBonusComponent(InGameBonusControllerBase<Slot190BonusResult> controller, int inGameBonusId = 0) :
            base(controller, false)
        {
            _inGameBonusId = inGameBonusId;
        }

        protected override async Task ProcessInGameBonusAsync(MinigameStartParams startParams)
        {
            Slot190BonusResult bonusResult = await BonusController.ProcessBonusAsync(startParams);
        
            // A zero or negative win sends no BonusFinished message.
            if (bonusResult.WinAmount > 0)
            {
                MachineEnvironment.EventAggregator.SendMessage(new Slot190Events.BonusFinished(bonusResult.WinAmount));
            }
        }

        protected override MinigameStartParams GetStartParams(bool isRestored, int bonusId = -1)
        {
            MinigameStartParams startParams = base.GetStartParams(isRestored, -1);

            // isRestored selects the start-game response kept in the response wrapper instead of
            // the current spin response.
            SpinResponse response = isRestored ? MachineEnvironment.ResponseWrapper.REStartGameResponse.SpinResponse : CurrentResponse;

            startParams.IsInGameBonus = IsInGameBonus(response);
            startParams.SubGameId = _gameInfo.gameSubTypeId;
            startParams.StartRound = response.BonusRoom;

            if (!startParams.IsInGameBonus)
            {
                startParams.ProgressiveBonus = new ProgressiveBonus(startParams.SubGameId, response.BonusRoom);
            }

            return startParams;
        }

        protected override bool IsInGameBonus(SpinResponse response)
        {
            return response.BonusRoom == _inGameBonusId;
        }
    }
}
