/*
 * Drives the most-free-spins board of the Slot272 leaderboard panel, which the panel binds to
 * board0. Subscribe attaches the shared popup handler to the board's click event and marks its
 * info visible. UpdateUiElements copies the user's formatted position into the board's position
 * text. The formatting overrides build the position string from the comma-separated score and the
 * one-based rank. Dispose removes the handler that Subscribe added before the base cleanup runs.
 */
using Monosyne.Ext;
using TelmeRia.Shared.Popups;
using TelmeRia.Shared.Slot;
using TelmeRia.Shared.Slot.LeaderBoard.Config;
using TelmeRia.Shared.Slot.LeaderBoard.Processors;
using TelmeRia.Shared.Slot.LeaderBoard.Processors.Ui;
using TelmeRia.Shared.Slot.SlotCommon.Slot272.LeaderBoard;
using TelmeRia.Slot.Slot.Slot272.LeaderBoard.Popups.CategoryPopup;
using TelmeRia.Slot.Slot.Slot272.LeaderBoard.Ui;
using Slots.Common.StagesBase;

namespace TelmeRia.Slot.Slot.Slot272.LeaderBoard.Processors.Ui
{
    class Slot272LeaderBoardMostFreeSpinsUiProcessor : Slot272LeaderBoardUiProcessor
    {
        readonly ISlot272LeaderBoardMostFreeSpinsPanel _panel;
        const string PositionTemplate = "{0} - #{1}";

        public override Slot272LeaderBoardCategory Category => Slot272LeaderBoardCategory.MostFreeSpins;

        public Slot272LeaderBoardMostFreeSpinsUiProcessor(ILeaderBoardUiConfig config, ILeaderBoardProcessor processor, ISlot272LeaderBoardMostFreeSpinsPanel panel, IStageHolder stageHolder, IMachineOpenPopupManager machineOpenPopupManager)
            : base(config, processor, stageHolder, machineOpenPopupManager)
        {
            _panel = panel;
        }

        public override void Subscribe()
        {
            _panel.MostFreeSpinsButtonClicked += OnContestButtonClicked;
            // Passing true makes board0 untouchable on the panel and moves it to its UpdateInfo
            // state.
            _panel.SetMostFreeSpinsInfoVisible(true);
        }

        protected override void UpdateUiElements()
        {
            _panel.MostFreeSpinsPositionText = UserInfo.FormattedPosition;
        }

        protected override string GetFormattedPosition(double score, int rank)
        {
            var scoreString = GetFormattedScore(score);

            // The zero-based rank is shifted by one, so a rank of 9 with score string S shows as
            // "S - #10".
            return string.Format(PositionTemplate, scoreString, rank + 1);
        }

        protected override string GetFormattedScore(double score)
        {
            return score.ToCommaSeparatedString();
        }

        protected override void SetContestInfoVisible(bool isVisible) => _panel.SetMostFreeSpinsInfoVisible(isVisible);

        public override void Dispose()
        {
            _panel.MostFreeSpinsButtonClicked -= OnContestButtonClicked;
            base.Dispose();
        }
    }
}
