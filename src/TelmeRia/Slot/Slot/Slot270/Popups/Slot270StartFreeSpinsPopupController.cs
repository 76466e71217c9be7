/*
 * Builds and shows the start and retrigger free-spins popups from the current spin response. Both
 * methods zero the watermark amount unless the denomination feature is active. Both also use the
 * caller's cancellation token rather than reading a stage token. They differ in which mode map
 * they use and in how they count spins.
 */
using System.Threading.Tasks;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Slot.Components.PopupsComponents;
using TelmeRia.Slot.Slot.Slot270.Configs;

namespace TelmeRia.Slot.Slot.Slot270.Popups
{
    internal class Slot270StartFreeSpinsPopupController : ISlot270StartFreeSpinsPopupController
    {
        private readonly SlotStagePopupController _popupController;
        private readonly IDenominationFeatureStateProvider _featureStateProvider;
        private readonly IResponseProvider<SpinResponse> _responseProvider;
        private readonly Slot270FreeSpinsModeIdConfig _modeIdConfig;

        public Slot270StartFreeSpinsPopupController(SlotStagePopupController popupController, IDenominationFeatureStateProvider featureStateProvider, IResponseProvider<SpinResponse> responseProvider, Slot270FreeSpinsModeIdConfig modeIdConfig)
        {
            _popupController = popupController;
            _featureStateProvider = featureStateProvider;
            _responseProvider = responseProvider;
            _modeIdConfig = modeIdConfig;
        }

        public Task ShowStartFreeSpinsPopupAsync(int winWatermarksAmount, System.Threading.CancellationToken token)
        {
            // By default the start map sends ids 0 to 7 to themselves and book ids 8 to 12 to 0,
            // so book mode 10 shows page0.
            var freeSpinsModeId = _modeIdConfig.StartFreeSpinsModeIdDependencies[_responseProvider.Current.freeSpinModeId];
            var freeSpinsCount = _responseProvider.Current.FreeSpins.Count;
            var watermarkAmountOnPopup = _featureStateProvider.IsDenominationFeatureActive() ? winWatermarksAmount : 0;

            void Action(Slot270StartFreeSpinsPopup p) => p.Init("show", freeSpinsCount, freeSpinsModeId, watermarkAmountOnPopup);

            return _popupController.ShowNewPopupV3Async<Slot270StartFreeSpinsPopup>(Action, token);
        }

        public Task ShowRetriggerPopupAsync(int winWatermarksAmount, System.Threading.CancellationToken token)
        {
            var isHasWatermarkIconsOnScatter = _featureStateProvider.IsDenominationFeatureActive();
            // The retrigger popup uses the end map instead, so default ids 3 to 12 all select
            // page1.
            var freeSpinsModeId = _modeIdConfig.EndFreeSpinsModeIdDependencies[_responseProvider.Current.freeSpinModeId];
            var freeSpinsCount = GetFreeSpinsCount();
            var watermarkAmountOnPopup = isHasWatermarkIconsOnScatter ? winWatermarksAmount : 0;

            void Action(Slot270RetriggerFreeSpinsPopup p)
            {
                p.Init("show", freeSpinsCount, freeSpinsModeId, watermarkAmountOnPopup);
            }

            return _popupController.ShowNewPopupV3Async<Slot270RetriggerFreeSpinsPopup>(Action, token);
        }

        /// <summary>
        /// Counts the spins added by this retrigger as the change in total free spins since the
        /// previous response; for example, 10 before and 15 now gives 5. With no previous response,
        /// the server's NewFreeSpinsCount is used.
        /// </summary>
        private int GetFreeSpinsCount()
        {
            if (_responseProvider.Previous == null)
            {
                return _responseProvider.Current.NewFreeSpinsCount;
            }

            var prevTotalFreeSpins = _responseProvider.Previous.TotalFreeSpins;

            return _responseProvider.Current.TotalFreeSpins - prevTotalFreeSpins;
        }
    }
}
