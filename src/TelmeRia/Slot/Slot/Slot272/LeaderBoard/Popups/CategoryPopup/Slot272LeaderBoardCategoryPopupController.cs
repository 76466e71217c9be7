/*
 * A controller that feeds the category popup from three per-category UI processors. It hands those
 * processors and the category from the DTO to its base class. It then hooks each processor's
 * ContestInfoUpdated to OnDataUpdated, takes HighScores as the list data, and fills both the
 * popup's player block and each row. Ranks arrive zero-based and are shown one higher.
 */
using System.Collections.Generic;
using TelmeRia.Shared;
using TelmeRia.Shared.Slot.LeaderBoard.Processors.Ui;
using TelmeRia.Slot.Slot.Slot272.LeaderBoard.Popups.CategoryPopup.Item;
using TelmeRia.Slot.Slot.Slot272.LeaderBoard.Processors.Ui;
using TelmeRia.Slot.Slot.Slot272.LeaderBoard.Sound;
using Slots.Common.StagesBase;

namespace TelmeRia.Slot.Slot.Slot272.LeaderBoard.Popups.CategoryPopup
{
    internal class Slot272LeaderBoardCategoryPopupController :
        Slot272LeaderBoardCategoryPopupControllerBase<Slot272LeaderBoardCategoryPopup,
            Slot272LeaderBoardCategoryItemUiControl, LeaderBoardUserInfo>
    {
        private readonly Slot272LeaderBoardCategoryPopupDto _popupDto;

        public Slot272LeaderBoardCategoryPopupController(IStageHolder stageHolder, SlotUiControlFactory uiControlFactory,
            Slot272LeaderBoardSoundProvider soundProvider, Slot272LeaderBoardMostFreeSpinsUiProcessor mostFreeSpinsUiProcessor, Slot272LeaderBoardTopFreeSpinsWinUiProcessor topFreeSpinsWinUiProcessor, Slot272LeaderBoardMostBattlesWonUiProcessor mostBattlesWonUiProcessor, Slot272LeaderBoardCategoryPopupDto popupDto) : base(stageHolder, uiControlFactory, soundProvider, mostFreeSpinsUiProcessor, topFreeSpinsWinUiProcessor, mostBattlesWonUiProcessor, popupDto.Category)
        {
            _popupDto = popupDto;
        }

        /// <summary>
        /// Subscribe and Unsubscribe must attach and detach the same handler on the same
        /// processors, or -= leaves a stale subscription behind.
        /// </summary>
        protected override void Subscribe()
        {
            Processors.ForEach(x => x.ContestInfoUpdated += OnDataUpdated);
        }

        protected override void Unsubscribe()
        {
            Processors.ForEach(x => x.ContestInfoUpdated -= OnDataUpdated);
        }

        protected override IList<LeaderBoardUserInfo> GetPopupData(Slot272LeaderBoardUiProcessor processor)
        {
            return processor.HighScores;
        }

        protected override void SetPopupData(Slot272LeaderBoardUiProcessor processor, IList<LeaderBoardUserInfo> data)
        {
            Popup.SetCategory(processor.Category);
            Popup.SetName($"{processor.UserInfo.PlayerName}:");
            Popup.SetScore(processor.UserInfo.FormattedScore);
            // Rank is zero-based here: Rank 0 becomes SetPosition(1) and gets the position1 style.
            Popup.SetPosition(processor.UserInfo.Rank + 1);
            // An empty high-score list shows the update-info message in place of the list.
            Popup.SetInfoVisible(processor.Category, data.Count == 0);
        }

        protected override void SetItemData(Slot272LeaderBoardCategoryItemUiControl item, LeaderBoardUserInfo data)
        {
            // The name gets a trailing colon, so "Player" shows as "Player:". The rank is shifted
            // by one, as it is for the popup's own player block.
            item.SetName($"{data.PlayerName}:");
            item.SetPosition(data.Rank + 1);
            item.SetScore(data.FormattedScore);
        }

        /// <summary>
        /// Sets the title from the category the popup was opened with, without waiting for
        /// processor data.
        /// </summary>
        protected override void SetPopupCategory()
        {
            Popup.SetCategory(_popupDto.Category);
        }
    }
}
