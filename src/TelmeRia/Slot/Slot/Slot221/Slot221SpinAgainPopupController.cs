using System.Threading.Tasks;
using TelmeRia.Shared;
using TelmeRia.Slot.Slot.Slot221.Wheel;
using Slots.Common.StagesBase;

namespace TelmeRia.Slot.Slot.Slot221
{
    /// <summary>
    /// Shows the "spin again" popup between two wheel spins of the bonus, on the current stage, and
    /// completes when it closes.
    /// </summary>
    public class Slot221SpinAgainPopupController
    {
        private readonly SlotUiControlFactory _controlFactory;
        private readonly IStageHolder _stageHolder;

        public Slot221SpinAgainPopupController(SlotUiControlFactory controlFactory, IStageHolder stageHolder)
        {
            _controlFactory = controlFactory;
            _stageHolder = stageHolder;
        }

        public async Task ShowPopupAsync()
        {
            var stage = _stageHolder.CurrentStage;
            var popup = await _controlFactory.CreateAndInitializeAsync<Slot221SpinAgainPopup>(stage.StageCancellationToken);
            await stage.Screen.ShowModalPopupV3Async(popup, stage.StageCancellationToken);
        }
    }
}
