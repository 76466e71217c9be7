/*
 * Runs a progressive bonus round and decides whether to repeat it or resume the slot.
 * StartBonusAsync sends an OnBonus message carrying start parameters and an awaiter, then waits
 * for the minigame to finish. If the awaiter's result is false, it asks the game service to cancel
 * bonus restore and ignores any exception. Next it broadcasts BonusFinished and reads the
 * start-game response. If the response still has a bonus, the method calls itself as a restored
 * run; otherwise it sends ProgressiveBonusFinished and resumes the slot.
 */
using TelmeRia.Core;
using TelmeRia.Shared;
using TelmeRia.Shared.Slot.Events;
using TelmeRia.Slot.ReferenceAnticipators;
using TelmeRia.Slot.SlotCommon.Slot122;
using TelmeRia.Slot.SlotCommon.Slot122.ReferenceObjects;
using Monosyne;
using Monosyne.Components;
using Monosyne.Ext;
using Monosyne.Scene.Core;
using Monosyne.Scene.V3;
using Slots.Common;
using Slots.Common.Machines;
using System;
using System.Threading.Tasks;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Slot.Components;

namespace TelmeRia.Slot.Slot.Slot122
{
    internal class Slot122StartBonusComponent : ProgressiveStartBonusComponent
    {
        public Slot122StartBonusComponent() : base(true)
        {
        }

        protected override MinigameStartParams GetStartParams(bool isRestored, int bonusId = -1)
        {
            return new MinigameStartParams
            {
                IsRestored = isRestored,
                ClearScreen = _isClearScreen,
                ProgressiveBonus = new Slots.Common.Machines.ProgressiveBonus(this._gameInfo.gameSubTypeId, 0),
                StartRound = 0,
                LinesCount = this._gameFeatureManager.LinesCount,
                Bet = this._gameFeatureManager.Feature,
                SceneVersion = MachineEnvironment.SlotParams.SceneVersion,
                ShowFooter = MachineEnvironment.SlotParams.ShowFooterInMiniGame
            };
        }

        protected override void ResumeSlot(bool bonusGameCompleted)
        {
            // IsBonus is set to true when the bonus is not complete, before the state machine
            // resumes.
            this.GameStateMachine.BonusRecovery.CurrentResponse.IsBonus = !bonusGameCompleted;
            this.GameStateMachine.Resume();
        }

        protected override async Task StartBonusAsync(bool isRestored, int bonusId = -1)
        {
            if (isRestored)
                await TelmeRia.Shared.Utils.ShowGlobalOverlay(MachineEnvironment.EventAggregator, 500);
            Awaiter<bool> awaitable = new Awaiter<bool>(true);
            bool finished = true;
            awaitable.AddRef();
            MinigameStartParams param = this.GetStartParams(isRestored, -1);
            this.MachineEnvironment.EventAggregator.SendMessage<SlotEvents.OnBonus>(new SlotEvents.OnBonus(awaitable, param));
            await awaitable.Task;
            if (!awaitable.Result)
            {
                // To avoid bonusRecover freeze on next startGame we must cancel bonus
                try
                {
                    // Cancellation and any other exception are swallowed, so a failed cancel
                    // request still lets the round finish.
                    finished = (await _gameService.CancelBonusRestore(_gameInfo.gameSubTypeId)).bonusGameCompleted;
                }
                catch (OperationCanceledException)
                {
                }
                catch (Exception)
                {
                    // This request can fail after minigame is complete, so just ignore it
                }
            }

            MachineEnvironment.EventAggregator.SendMessage<SlotEvents.BonusFinished>();

            // A cached response is reused if one is set; otherwise a fresh one is requested.
            if (this.StartGameWithBonusResponse == null)
                this.StartGameWithBonusResponse = await this.GetStartGameResponse();

            // The start-game response decides whether the bonus is finished, replacing the value
            // set above.
            finished = !this.StartGameWithBonusResponse.HasBonus;

            if (finished)
            {
                this.MachineEnvironment.EventAggregator.SendMessage<SlotEvents.ProgressiveBonusFinished>(new SlotEvents.ProgressiveBonusFinished(this.StartGameWithBonusResponse, param));
            }
            // Clearing the cache makes the next repeat request a new response.
            this.StartGameWithBonusResponse = null;

            if (finished)
                this.ResumeSlot(finished);
            else
                await this.StartBonusAsync(true, -1);
        }
    }
}
