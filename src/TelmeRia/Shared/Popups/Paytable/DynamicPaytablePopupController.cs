/*
 * Initializes the paytable controller by creating a popup of type TPopup through the UI control
 * factory with the current stage's cancellation token, feeding it the start-game response and the
 * current spin response, and storing it as Popup. Nothing is created when StageHolder is not an
 * IStageHolder<ISlotStage>, and a cancellation ends initialization quietly; in both cases Popup is
 * left unset.
 */
using System.Threading.Tasks;
using Slots.Common;
using TelmeRia.Core.ReelNetAPI;
using Slots.Common.Interfaces.UI;
using Monosyne.Ext;
using TelmeRia.Shared.Slot.EnvironmentComponents.Decorators;
using ZALVETIA.Common.UI.UserInterface.Popups.Paytable.V3;
using Slots.Common.StagesBase;
using Monosyne.Scene.V3;

namespace TelmeRia.Shared.Popups.Paytable
{
    public class DynamicPaytablePopupController<TPopup> : PaytablePopupController where TPopup : DynamicPaytablePopup
    {
        private readonly IStartGameResponseProvider _startGameResponseProvider;
        private readonly IResponseProvider<SpinResponse> _responseProvider;

        public DynamicPaytablePopupController(IStartGameResponseProvider startGameResponseProvider, IResponseProvider<SpinResponse> responseProvider,
            SlotUiControlFactory slotUiControlFactory, IStageHolder stageHolder) : base(slotUiControlFactory, stageHolder)
        {
            _startGameResponseProvider = startGameResponseProvider;
            _responseProvider = responseProvider;
        }

        protected override async Task OnInitializeAsync()
        {
            try
            {
                if (StageHolder is IStageHolder<ISlotStage> stageHolder)
                {
                    var stage = stageHolder.CurrentStage;
                    var cancellationToken = stage.StageCancellationToken;
                    var popup = await SlotUiControlFactory.CreateAndInitializeAsync<TPopup>(cancellationToken);
                    Utils.ThrowCanceledIfNull(popup);
                    popup.PostInitialize(_startGameResponseProvider.Response, _responseProvider.Current);
                    // Assigned only after PostInitialize, so Popup never holds a popup that lacks
                    // the response data.
                    Popup = popup;
                }
            }
            catch (System.OperationCanceledException) { }
        }
    }
}
