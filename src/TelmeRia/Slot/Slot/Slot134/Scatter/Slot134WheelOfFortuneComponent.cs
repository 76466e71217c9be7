/*
 * Starts the slot 134 wheel of fortune when the scatter state is entered. It runs only if this
 * spin's minigame id belongs to the bonus and no free-spin mode is set. It announces the popup,
 * shows the wheel and waits a short delay before running the bonus. The result goes either to a
 * coins branch or to the base ProcessResult. The coins branch stores the chosen id on the scatter
 * response, shows the coins popup over a scene holder and counts the footer win up. It then
 * finishes the bonus by resuming the game state machine and sending the total win.
 */
namespace TelmeRia.Slot.Slot.Slot134.Scatter
{
    using System;
    using System.Globalization;
    using System.Linq;
    using System.Threading;
    using System.Threading.Tasks;

    using TelmeRia.Core.BaseGame;
    using TelmeRia.Core.BaseGame.GameStateMachine;
    using TelmeRia.Core.ReelNetAPI;
    using TelmeRia.Shared.Slot.EnvironmentComponents;
    using TelmeRia.Shared.Slot.Events;
    using TelmeRia.Shared.Slot.ScatterGame;
    using TelmeRia.Slot.Components.ProgressPanel;

    using Monosyne;
    using Monosyne.Ext;
    using Monosyne.Scene.V3;

    using ReelsEngine.V2ToV3Migration;

    using Slots.Common;
    using Slots.Common.StagesBase;
    using Slots.Common.Utils;

    using static TelmeRia.Shared.Slot.Events.SlotEvents;

    internal class Slot134WheelOfFortuneComponent : FreeSpinsOrMinigameScatterComponent
    {
        private const string ScatterHolderId = "scatter_holder";

        private const int ShowWheelOfFortuneDelay = 200;
        private const int CountCoinsDuration = 1000;

        protected readonly Slot134WheelOfFortuneBonus Bonus;

        protected CancellationTokenSource CancellationTokenSource;

        /// <summary>
        /// Requires both conditions: a minigame id the bonus owns and a freeSpinModeId of -1.
        /// </summary>
        protected virtual bool IsAvailableBonus => Bonus.BonusIds.Contains(SpinResult.minigameId) && SpinResult.freeSpinModeId == -1;

        public Slot134WheelOfFortuneComponent(Slot134WheelOfFortuneBonus scatterBonus) : base(scatterBonus)
        {
            Bonus = scatterBonus;
        }

        public override void Initialize()
        {
            base.Initialize();

            CancellationTokenSource = MachineEnvironment.CancellationTokenSource;
        }

        protected override async void ScatterOnEntered()
        {
            if (!IsAvailableBonus)
            {
                return;
            }

            // Cancellation here includes the null server response from the bonus, which ends the
            // flow without finishing the bonus.
            try
            {
                MachineEnvironment.EventAggregator.SendMessageAsync<PopupIsOpened>();

                await Bonus.ShowAsync();

                // Waits 200 ms between showing the wheel and starting it, and stops early if the
                // shared token is cancelled.
                await GameTimer.Wait(ShowWheelOfFortuneDelay, token: CancellationTokenSource.Token);

                var result = await Bonus.Run(SpinResult);

                MachineEnvironment.ReelEngine.StopAllAnimations();

                ProcessInnerResult(result);
            }
            catch (OperationCanceledException)
            {
            }
        }

        protected virtual void ProcessInnerResult(ProgressBonusResult result)
        {
            // Coin results are finished here; every other scatter id goes to the base
            // ProcessResult.
            if (Slot134Helper.IsCoinsMinigame(result.ScatterInfo.Id))
            {
                ProcessCoinsResultAsync(result);
                return;
            }

            ProcessResult(result);
        }

        protected virtual async void ProcessCoinsResultAsync(ProgressBonusResult result)
        {
            var response = GameStateMachine.Scatter.CurrentResponse;
            // Writes the chosen scatter id onto the scatter state's current response as its
            // free-spin mode.
            response.freeSpinModeId = result.ScatterInfo.Id;

            var prize = (long)result.ProgressivePrize;
            // The prize is added to the response's existing win: a prize of 5000 plus a win of
            // 1200 gives 6200.
            var totalWin = prize + response.WinAmount;

            var popup = CreateCoinsPopup();
            popup.SetWinAmount(prize);
            // The popup is attached under the scene's "scatter_holder" node and later removed and
            // disposed after its show and hide animations.
            MachineEnvironment.SlotScene.FindById<AbstractNode>(ScatterHolderId).AddChild(popup);

            await AnimateCoinsPopup(popup);

            popup.RemoveFromParentAndDispose();

            AnimateFooterWinTextField(prize);

            FinishBonus(totalWin);
        }

        protected virtual Slot134CoinsPopup CreateCoinsPopup()
        {
            return MachineEnvironment.SlotUiControlFactory.CreateAndInitialize<Slot134CoinsPopup>();
        }

        protected virtual async Task AnimateCoinsPopup(Slot134CoinsPopup popup)
        {
            await popup.Show();
            await popup.Hide();
        }

        protected virtual void AnimateFooterWinTextField(long winAmount)
        {
            var winText = MachineEnvironment.Footer.SlotFooter.WinText;
            // Reads the footer's current text with thousands separators allowed. If it does not
            // parse, the base value is 0. For example "1,200" plus 5000 counts up to 6200 over
            // 1000 ms.
            long.TryParse(winText.TextRenderer.Text, NumberStyles.Integer | NumberStyles.AllowThousands, CultureInfo.InvariantCulture, out var totalWinAmount);

            winText.AnimateDigitValue(totalWinAmount + winAmount, CountCoinsDuration);
        }

        protected void FinishBonus(long totalWin)
        {
            // Order: BonusFinished is sent at once, the popup-closed notice is queued, the state
            // machine resumes, and then the total win is announced.
            MachineEnvironment.EventAggregator.SendMessage<BonusFinished>();
            MachineEnvironment.EventAggregator.SendMessageAsync<PopupIsClosed>();

            MachineEnvironment.GetGameStateMachine<GameStateMachine<SpinResponse>>().Resume();
            MachineEnvironment.EventAggregator.SendMessageAsync(new Win(totalWin));
        }
    }
}
