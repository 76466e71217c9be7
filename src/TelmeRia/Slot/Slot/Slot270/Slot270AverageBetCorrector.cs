/*
 * Works out the footer's total bet during free spins from the server's average-bet list. A
 * free-spins mode id is looked up in the super mode list first and then in the regular mode list.
 * The id's position in whichever list matches picks an entry of the average-bet list. That entry
 * is multiplied by the current line count and written to the footer. The mode id comes either from
 * the caller or from the current spin response, and an id found in neither list leaves the footer
 * unchanged.
 */
using Slots.Common.API.Model.Machine;
using Slots.Common.Utils;
using System.Linq;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Slot.Footer;
using TelmeRia.Slot.Slot.Slot270.Configs;
using XLog;

namespace TelmeRia.Slot.Slot.Slot270
{
    public class Slot270AverageBetCorrector : IAverageBetCorrector
    {
        private readonly IResponseProvider<SpinResponse> _responseProvider;
        private readonly ISpinStopFooter _footer;
        private readonly Slot270FreeSpinsModeIdConfig _freeSpinsModeIdConfig;

        public Slot270AverageBetCorrector(
            IResponseProvider<SpinResponse> responseProvider,
            ISpinStopFooter footer,
            Slot270FreeSpinsModeIdConfig freeSpinsModeIdConfig)
        {
            _responseProvider = responseProvider;
            _footer = footer;
            _freeSpinsModeIdConfig = freeSpinsModeIdConfig;
        }

        public void ManuallySetAverageBetId(int modeId)
        {
            SetAverageBet(modeId);
        }

        public void SetAverageBetFromCurrentModeId()
        {
            var modeId = _responseProvider.Current.freeSpinModeId;
            SetAverageBet(modeId);
        }

        private void SetAverageBet(int modeId)
        {
            // The super list is checked first and returns early, so an id listed in both lists
            // takes its index from the super list.
            if (_freeSpinsModeIdConfig.BookSuperFreeSpinsModeIdsList.Contains(modeId))
            {
                // The index is the id's position in the list: the third entry gives index 2, which
                // selects the third average-bet entry. Both mode lists index into the same
                // average-bet list.
                var index = _freeSpinsModeIdConfig.BookSuperFreeSpinsModeIdsList.FirstIndexOf(i => i == modeId);
                SetAverageBetIntoFooter(index);
                return;
            }
            
            if (_freeSpinsModeIdConfig.BookFreeSpinsModeIdsList.Contains(modeId))
            {
                var index = _freeSpinsModeIdConfig.BookFreeSpinsModeIdsList.FirstIndexOf(i => i == modeId);
                SetAverageBetIntoFooter(index);
            }
        }

        private void SetAverageBetIntoFooter(int betId)
        {
            var averageBetList = _responseProvider.Current.GetAverageBetFeature();
            // An empty list is logged as an error and the footer keeps its previous total.
            if (averageBetList.Count == 0)
            {
                Log.Error($"Server hasn't provided averageBetList");
                return;
            }

            var textLinesCount = _responseProvider.Current.LinesCount;
            // Example: an AverageBet of 5 with LinesCount 4 gives 20. betId is expected to be a
            // valid index into averageBetList. If the product has a fraction, the cast to long
            // drops it.
            var averageBetValue = averageBetList[betId].AverageBet * textLinesCount;
            
            _footer.SetTotalBet((long)averageBetValue);
        }

        private static Logger Log = LogManager.Default.GetLogger(nameof(Slot270AverageBetCorrector));
    }
}
