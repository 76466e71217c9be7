/*
 * Drives the top-free-spins-win board, which is board1 on the panel. Unlike the other two
 * categories, the score and the rank go to separate texts on this board. The position string
 * carries only the rank, while the score is shortened and written to the win-amount text.
 * Subscribe and Dispose attach and detach the same popup handler on the board's click event.
 */
using TelmeRia.Shared.Popups;
using TelmeRia.Shared.Slot;
using TelmeRia.Shared.Slot.LeaderBoard.Config;
using TelmeRia.Shared.Slot.LeaderBoard.Processors;
using TelmeRia.Shared.Slot.LeaderBoard.Processors.Ui;
using TelmeRia.Shared.Slot.SlotCommon.Slot272.LeaderBoard;
using TelmeRia.Slot.Slot.Slot272.LeaderBoard.Popups.CategoryPopup;
using TelmeRia.Slot.Slot.Slot272.LeaderBoard.Ui;
using Slots.Common.StagesBase;
using Slots.Common.Utils;

namespace TelmeRia.Slot.Slot.Slot272.LeaderBoard.Processors.Ui
{
    class Slot272LeaderBoardTopFreeSpinsWinUiProcessor : Slot272LeaderBoardUiProcessor
    {
        readonly ISlot272LeaderBoardTopFreeSpinsWinPanel _panel;

        const string PositionTemplate = "#{0}";

        public override Slot272LeaderBoardCategory Category => Slot272LeaderBoardCategory.TopFreeSpinsWin;

        public Slot272LeaderBoardTopFreeSpinsWinUiProcessor(ILeaderBoardUiConfig config, ILeaderBoardProcessor processor, ISlot272LeaderBoardTopFreeSpinsWinPanel panel, IStageHolder stageHolder, IMachineOpenPopupManager machineOpenPopupManager)
            : base(config, processor, stageHolder, machineOpenPopupManager)
        {
            _panel = panel;
        }

        public override void Subscribe()
        {
            _panel.TopFreeSpinsWinButtonClicked += OnContestButtonClicked;
            _panel.SetTopFreeSpinsWinInfoVisible(true);
        }

        protected override void UpdateUiElements()
        {
            _panel.TopFreeSpinsWinPositionText = UserInfo.FormattedPosition;
            // The score uses the shortened format from GetFormattedScore instead of the
            // comma-separated form the other categories use.
            _panel.TopFreeSpinsWinFsWinAmountText = UserInfo.FormattedScore;
        }

        protected override string GetFormattedPosition(double score, int rank)
        {
            // Only the rank appears here, and the score argument is ignored; rank 2 becomes "#3".
            return string.Format(PositionTemplate, rank + 1);
        }

        protected override string GetFormattedScore(double score)
        {
            return TypeExtensions.ToShortenedStringEx(score);
        }

        protected override void SetContestInfoVisible(bool isVisible) => _panel.SetTopFreeSpinsWinInfoVisible(isVisible);

        public override void Dispose()
        {
            _panel.TopFreeSpinsWinButtonClicked -= OnContestButtonClicked;
            base.Dispose();
        }
    }
}
