/*
 * Handles coin prizes won on the wheel. TriggerAsync sends CommonJackpotWin and completes at once.
 * Run multiplies the sum of won Coins prize values by the total feature value from the bet
 * manager. If the result is positive, it waits for the autoplay game to finish and shows the
 * jackpot popup in its coin state unless cancellation was requested. It then sends a Win message
 * for the spin win plus the coins. Initialize creates the popup controller, so it must run before
 * Run.
 */
namespace TelmeRia.Slot.Slot.Slot197.WheelFeature
{
    using System.Linq;
    using System.Threading.Tasks;

    using Slots.Common;

    using Components.PopupsComponents;

    using Components;

    using Core;
    using Core.Extensions;
    using Core.ReelNetAPI;

    using Events.BonusEndEvents;
    using Events.SoundEvents;

    using Jackpot;

    using Minigame;
    using Shared.Slot.Components.PopupsComponents.InnerJackpot;
    using static Shared.Slot.Events.SlotEvents;
    using Win = Shared.Slot.Events.SlotEvents.Win;

    internal class Slot197CoinsPopupComponent : Slot197WheelFeatureItemBase, IRunnerComponent
    {
        private readonly IAutoPlayGameAwaiter _awaiter;
        private SlotPopupController _popupController;

        public Slot197CoinsPopupComponent(
            IAutoPlayGameAwaiter awaiter) : base(Slots.Common.API.Model.Machine.RandomFeatureType.Coins)
        {
            _awaiter = awaiter;
        }

        public override void Initialize()
        {
            base.Initialize();

            _popupController = new SlotPopupController(MachineEnvironment.EventAggregator);
        }

        public override Task TriggerAsync()
        {
            MachineEnvironment.EventAggregator.SendMessage<CommonJackpotWin>();

            return Task.FromResult(0);
        }

        /// <summary>
        /// If the computed coin win is zero or negative, Run returns before waiting and no Win
        /// message is sent.
        /// </summary>
        public async void Run(Awaiter<bool> awaiter)
        {
            var coinsWin = GetCoinsWin();

            if (coinsWin <= 0)
            {
                return;
            }

            await _awaiter.WaitForGameFinishAsync();
            
            if (!MachineEnvironment.CancellationTokenSource.IsCancellationRequested)
            {
                await ShowPopupAsync(coinsWin);
            }

            // The Win message is sent whether or not the popup was shown. Its amount is the spin's
            // own win plus the coin win.
            MachineEnvironment.EventAggregator.SendMessage(new Win(SpinResult.winAmount + coinsWin, 0));
        }

        private long GetCoinsWin()
        {
            // When there is no current response, the wheel data comes from the restart-game
            // response.
            var wheelFeature = (CurrentResponse ?? MachineEnvironment.ResponseWrapper.REStartGameResponse.SpinResponse)
                .GetWheelFeature();   
            // The cast applies to the summed value before the multiplication, so the sum is
            // truncated first. For example, won coin prizes of 5 and 10 with TotalFeatureValue 20
            // give (5 + 10) * 20 = 300.
            return (long)wheelFeature.Where(x => x.Won && x.Type == Slots.Common.API.Model.Machine.PrizeType.Coins)
                .Sum(x => x.Value) * MachineEnvironment.BetManager.TotalFeatureValue;
        }

        private async Task ShowPopupAsync(long amount)
        {
            // The method is left early on cancellation, so neither the popup nor PrizePopupClosed
            // happens.
            if (MachineEnvironment.CancellationTokenSource.IsCancellationRequested)
            {
                return;
            }

            var jackpotPopup = await MachineEnvironment.SlotUiControlFactory
                .CreateAndInitializeAsync<Slot197JackpotPopup>(
                    "slot/popups/jackpot/scene.object",
                    MachineEnvironment.CancellationTokenSource.Token);

            // The popup is put into its coin state before the amount is set and before it is
            // shown.
            jackpotPopup.SetCoinsState();
            jackpotPopup.SetWin(amount);
            await _popupController.ShowAsyncV3(jackpotPopup);
            // PrizePopupClosed is sent only after ShowAsyncV3 completes.
            MachineEnvironment.EventAggregator.SendMessage<Slot197Events.PrizePopupClosed>();
        }
    }
}
