using System;
using System.Threading.Tasks;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Shared.Slot.Events;
using Slots.Common;
using Slots.Common.Machines;

namespace TelmeRia.Slot.Components
{
    /// <summary>
    /// A bonus of several minigames in a row: after each minigame the game's start state is asked
    /// again, and while the server still reports a bonus the next minigame starts as a restored one.
    /// When none is left, ProgressiveBonusFinished is sent and the slot resumes.
    /// </summary>
    public class ProgressiveStartBonusComponent : StartBonusComponent
    {
        /// <summary>
        /// The start-game response read after the minigame; a subclass may set it beforehand to have
        /// it used once instead of a new request.
        /// </summary>
        protected StartGameResponse StartGameWithBonusResponse { get; set; }

        public ProgressiveStartBonusComponent(bool isClearScreen = true) : base(isClearScreen)
        {
        }

        protected override async Task StartBonusAsync(bool isRestored, int bonusId = -1)
        {
            var startParams = GetStartParams(isRestored, bonusId);
            await PlayMinigameAsync(startParams);

            MachineEnvironment.EventAggregator.SendMessage<SlotEvents.BonusFinished>();

            if (StartGameWithBonusResponse == null)
            {
                StartGameWithBonusResponse = await GetStartGameResponse();
            }

            // No response: the request was cancelled because the slot is closing.
            if (StartGameWithBonusResponse == null || _isDisposed)
            {
                return;
            }

            MachineEnvironment.ResponseWrapper.REStartGameResponse = StartGameWithBonusResponse;
            ProcessStartGameResponse();

            var finished = !StartGameWithBonusResponse.HasBonus;
            if (finished)
            {
                SendBonusFinishEvent(startParams);
            }

            StartGameWithBonusResponse = null;

            if (finished)
            {
                ResumeSlot(true);
            }
            else
            {
                await StartBonusAsync(true);
            }
        }

        /// <summary>
        /// The game's state from the server, asked again until it answers; null when cancelled.
        /// </summary>
        protected virtual async Task<StartGameResponse> GetStartGameResponse()
        {
            try
            {
                var response = await MachineEnvironment.SlotRequestFacade.CallAndRepeatWhileFails(
                    () => _gameService.StateAsync(_gameInfo.gameSubTypeId), MachineEnvironment.CancellationTokenSource.Token);

                MachineEnvironment.GameSession.UpdateData(response.userLevel, response.userStatus);

                return MachineEnvironment.ResponseConverter.Convert<Slots.Common.API.Model.Machine.StartGameResponse, StartGameResponse>(response);
            }
            catch (OperationCanceledException)
            {
                return null;
            }
        }

        /// <summary>
        /// Lets a machine read StartGameWithBonusResponse before the next round starts; the base
        /// has already made it the slot's start-game response.
        /// </summary>
        protected virtual void ProcessStartGameResponse()
        {
        }

        protected virtual void SendBonusFinishEvent(MinigameStartParams startParams)
        {
            MachineEnvironment.EventAggregator.SendMessage(new SlotEvents.ProgressiveBonusFinished(StartGameWithBonusResponse, startParams));
        }
    }
}
