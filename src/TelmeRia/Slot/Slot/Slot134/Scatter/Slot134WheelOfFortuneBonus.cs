/*
 * Runs the slot 134 wheel-of-fortune minigame. ShowAsync must come first: it creates the popup,
 * fills its sectors from the current total bet and the coin multipliers, and shows it. Run then
 * spins the wheel. It sends the stopped index to the server, stops the wheel on the response,
 * closes the popup and turns the chosen scatter info and progressive prize into a bonus result.
 * The popup, bet manager and cancellation token are shared state, set by ShowAsync and
 * InitializeData.
 */
namespace TelmeRia.Slot.Slot.Slot134.Scatter
{
    using System.Threading.Tasks;

    using TelmeRia.Core.ReelNetAPI;
    using TelmeRia.Shared.Managers;
    using TelmeRia.Shared.Slot.EnvironmentComponents;
    using TelmeRia.Slot.Components.PopupsComponents;
    using TelmeRia.Slot.Components.ProgressPanel;

    using Monosyne.Components;

    using Slots.Common;
    using Slots.Common.API.Model.Machine;
    using Slots.Common.StagesBase;

    internal class Slot134WheelOfFortuneBonus : ProgressBonus
    {
        protected readonly IWheelOfFortuneConfig SlotConfig;
        protected readonly SlotPopupController PopupController;

        protected IWheelOfFortunePopup Popup;
        protected GameFeatureManager BetManager;

        protected System.Threading.CancellationToken CancellationToken;

        /// <summary>
        /// Read on each call, so the sectors use the bet that is current when ShowAsync runs.
        /// </summary>
        protected virtual long TotalBet => BetManager.TotalFeatureValue;
        protected virtual float[] Multipliers => SlotConfig.CoinsMultipliers;

        public Slot134WheelOfFortuneBonus(IEventAggregator eventAggregator, IWheelOfFortuneConfig slotConfig) : base(eventAggregator)
        {
            SlotConfig = slotConfig;
            PopupController = new SlotPopupController(eventAggregator);
        }

        /// <summary>
        /// Must run before ShowAsync, which reads BetManager and passes CancellationToken to popup
        /// creation.
        /// </summary>
        public override void InitializeData(MachineEnvironment machineEnvironment)
        {
            base.InitializeData(machineEnvironment);

            BetManager = machineEnvironment.BetManager;

            CancellationToken = machineEnvironment.CancellationTokenSource.Token;
        }

        public virtual async Task ShowAsync()
        {
            Popup = await CreateScatterPopupAsync();
            Popup.InitSectors(TotalBet, Multipliers);
            // The controller call is not awaited; only the popup's own show task below is.
            PopupController.ShowAsyncV3((GameComponent)Popup);
            await Popup.ShowAsync();
        }

        public override async Task<ProgressBonusResult> Run(SpinResult spinResult)
        {
            // Popup is set only by ShowAsync, so Run depends on ShowAsync having finished first.
            var index = await Popup.StartRotateAsync();

            // A null server response becomes an OperationCanceledException, so callers that catch
            // cancellation also leave quietly here.
            var response = await MiniGameRequestor.SendScatterRequestAsync(index) ?? throw new System.OperationCanceledException("response is null");
            await Popup.StopRotateAsync(response);

            Popup.Close();

            return GetSlotBonusResult(response);
        }

        protected virtual async Task<IWheelOfFortunePopup> CreateScatterPopupAsync()
        {
            return await UiControlFactory.CreateAndInitializeAsync<Slot134WheelOfFortunePopup>(CancellationToken);
        }

        protected virtual ProgressBonusResult GetSlotBonusResult(ScatterResponse response)
        {
            // Choose indexes into ScatterInfos; a Choose of 2 picks the third entry.
            var scatterInfo = response.ScatterInfos[response.Choose];

            return new ProgressBonusResult
            {
                ScatterInfo = scatterInfo,
                ProgressivePrize = response.ProgressivePrize,
            };
        }
    }
}
