using System.Threading.Tasks;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Shared.Slot.Events;
using TelmeRia.Slot.Components;
using TelmeRia.Slot.Components.InGameBonus;
using Slots.Common;
using Slots.Common.Machines;

namespace TelmeRia.Shared.Slot.Components.StartBonus
{
    /// <summary>
    /// A bonus that a machine may play on the slot's own scene (an in-game bonus, run by its bonus
    /// controller) instead of as a minigame; which one a response asks for is the machine's call
    /// (IsInGameBonus). After an in-game bonus the game's start state is asked again, since it holds
    /// what the bonus awarded, and the slot resumes. Any other bonus runs as a progressive minigame.
    /// </summary>
    public abstract class InGameStartBonusComponent<TProcessItemResult> : ProgressiveStateMachineStartBonusComponent
    {
        protected InGameBonusControllerBase<TProcessItemResult> BonusController { get; }

        protected InGameStartBonusComponent(InGameBonusControllerBase<TProcessItemResult> bonusController, bool isClearScreen)
            : base(isClearScreen)
        {
            BonusController = bonusController;
        }

        protected abstract bool IsInGameBonus(SpinResponse response);

        /// <summary>
        /// Runs the bonus controller; a machine overrides this to use its result.
        /// </summary>
        protected virtual Task ProcessInGameBonusAsync(MinigameStartParams startParams)
        {
            return BonusController.ProcessBonusAsync(startParams);
        }

        protected override async Task StartBonusAsync(bool isRestored, int bonusId = -1)
        {
            // A restored bonus has no spin of its own yet: the start-game response holds it.
            var response = isRestored ? MachineEnvironment.ResponseWrapper.REStartGameResponse.SpinResponse : CurrentResponse;
            if (!IsInGameBonus(response))
            {
                await base.StartBonusAsync(isRestored, bonusId);
                return;
            }

            var startParams = GetStartParams(isRestored, bonusId);
            startParams.IsInGameBonus = true;
            await ProcessInGameBonusAsync(startParams);

            MachineEnvironment.EventAggregator.SendMessage(new SlotEvents.BonusFinished { BonusId = startParams.StartRound });

            var startGameResponse = await GetStartGameResponse();
            if (startGameResponse == null || _isDisposed)
            {
                return;
            }

            MachineEnvironment.ResponseWrapper.REStartGameResponse = startGameResponse;
            ResumeSlot(true);
        }
    }
}
