/*
 * Drives the most-battles-won board of the Slot272 leaderboard panel. Subscribe attaches the
 * shared popup handler to the board's click event and marks the board's info visible.
 * UpdateUiElements copies the user's formatted position into the board text. The formatting
 * overrides supply the score and position strings that the base processor requests. Dispose
 * detaches the same handler before running the base cleanup, so Subscribe and Dispose should be
 * called as a pair.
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
    class Slot272LeaderBoardMostBattlesWonUiProcessor : Slot272LeaderBoardUiProcessor
    {
        readonly ISlot272LeaderBoardMostBattlesWonPanel _panel;
        const string PositionTemplate = "{0} - #{1}";

        public override Slot272LeaderBoardCategory Category => Slot272LeaderBoardCategory.MostBattlesWon;

        public Slot272LeaderBoardMostBattlesWonUiProcessor(ILeaderBoardUiConfig config, ILeaderBoardProcessor processor, ISlot272LeaderBoardMostBattlesWonPanel panel, IStageHolder stageHolder, IMachineOpenPopupManager machineOpenPopupManager) 
            : base(config, processor, stageHolder, machineOpenPopupManager)
        {
            _panel = panel;
        }

        public override void Subscribe()
        {
            _panel.MostBattlesWonButtonClicked += OnContestButtonClicked;
            // On the panel, showing the info also makes board2 untouchable and sends it the
            // UpdateInfo state event.
            _panel.SetMostBattlesWonInfoVisible(true);
        }

        protected override void UpdateUiElements()
        {
            _panel.MostBattlesWonPositionText = UserInfo.FormattedPosition;
        }

        protected override string GetFormattedPosition(double score, int rank)
        {
            var scoreString = GetFormattedScore(score);

            // Rank is zero-based here, so rank 0 with score string S gives "S - #1", and rank 4
            // gives "S - #5".
            return string.Format(PositionTemplate, scoreString, rank + 1);
        }

        protected override string GetFormattedScore(double score)
        {
            return score.ToCommaSeparatedString();
        }

        protected override void SetContestInfoVisible(bool isVisible) => _panel.SetMostBattlesWonInfoVisible(isVisible);

        public override void Dispose()
        {
            _panel.MostBattlesWonButtonClicked -= OnContestButtonClicked;
            base.Dispose();
        }
    }
}
