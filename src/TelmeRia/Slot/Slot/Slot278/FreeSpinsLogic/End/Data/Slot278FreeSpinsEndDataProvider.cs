/*
 * Collects what the free-spins end popup shows. The win amount, total spins and mode id come from
 * the current spin response. It also records whether the super free spins condition holds, whether
 * denomination is enabled, and how many progress units remain. Every value is read when GetData is
 * called, so each result is a snapshot of the state at that time.
 */
using TelmeRia.Core.Conditions;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Shared.Slot.Components.ProgressAccumulator;
using TelmeRia.Slot.Slot.Slot268.Jackpot.Denomination;
using TelmeRia.Slot.Slot.Slot278.Progress.Data;

namespace TelmeRia.Slot.Slot.Slot278.FreeSpinsLogic.End.Data
{
    public class Slot278FreeSpinsEndDataProvider
    {
        private readonly ICondition _isSuperFreeSpins;
        private readonly IResponseProvider<SpinResponse> _responseProvider;
        private readonly IDenominationController _denominationController;
        private readonly IProgressDataProvider<Slot278GlobalProgressData> _progressDataProvider;

        public Slot278FreeSpinsEndDataProvider(
            IConditionProvider conditionProvider,
            IResponseProvider<SpinResponse> responseProvider,
            IDenominationController denominationController,
            IProgressDataProvider<Slot278GlobalProgressData> progressDataProvider)
        {
            _responseProvider = responseProvider;
            _denominationController = denominationController;
            _progressDataProvider = progressDataProvider;
            // The condition is looked up once by name and kept. Its IsSatisfied is evaluated again
            // on each GetData call.
            _isSuperFreeSpins = conditionProvider.GetCondition<ICondition>("IsSuperFreeSpins");
        }

        public Slot278FreeSpinsEndDto GetData()
        {
            var spinResponse = _responseProvider.Current;
            var progressData = _progressDataProvider.GetData();
            // Remaining progress is size minus current value; for example, size 100 and value 70
            // give 30. The result is not clamped, so a value above size yields a negative number.
            var progressRemaining = progressData.Size - progressData.Value;
            return new Slot278FreeSpinsEndDto(
                spinResponse.FreeSpinsAmount,
                spinResponse.TotalFreeSpins,
                spinResponse.freeSpinModeId,
                _isSuperFreeSpins.IsSatisfied(),
                _denominationController.IsDenominationEnabled,
                progressRemaining);
        }
    }
}
