/*
 * Specializes the category popup for win history. Each category processor's WinHistoryUpdated
 * event refreshes the popup when that category is on screen. Each refresh shows at most the
 * configured number of entries, a header with the player's name, and a category info element that
 * appears when the list is empty. On start, the popup is shown and a fresh win history is
 * requested from the contests controller. The new results arrive back through the processor
 * events.
 */
using TelmeRia.Shared;
using TelmeRia.Shared.Slot.SlotCommon.Slot272.LeaderBoard;
using TelmeRia.Shared.Slot.LeaderBoard.Controller;
using TelmeRia.Shared.Slot.LeaderBoard.Processors.Ui;
using TelmeRia.Slot.Slot.Slot272.LeaderBoard.Popups.WinHistoryPopup.Item;
using TelmeRia.Slot.Slot.Slot272.LeaderBoard.Processors.Ui;
using TelmeRia.Slot.Slot.Slot272.LeaderBoard.Sound;
using Slots.Common.StagesBase;
using System;
using System.Collections.Generic;
using System.Linq;

namespace TelmeRia.Slot.Slot.Slot272.LeaderBoard.Popups.WinHistoryPopup
{
    internal class Slot272LeaderBoardWinHistoryPopupController : Slot272LeaderBoardCategoryPopupControllerBase<Slot272LeaderBoardWinHistoryPopup, Slot272LeaderBoardWinHistoryItemUiControl, LeaderBoardWinHistoryInfo>
    {
        private readonly LeaderBoardContestsController _contestsController;
        private readonly Slot272LeaderBoardWinHistoryPopupDto _popupDto;

        public Slot272LeaderBoardWinHistoryPopupController(
            IStageHolder stageHolder, 
            SlotUiControlFactory uiControlFactory,
            LeaderBoardContestsController contestsController,
            Slot272LeaderBoardSoundProvider soundProvider,
            Slot272LeaderBoardMostFreeSpinsUiProcessor mostFreeSpinsUiProcessor, 
            Slot272LeaderBoardTopFreeSpinsWinUiProcessor topFreeSpinsWinUiProcessor, 
            Slot272LeaderBoardMostBattlesWonUiProcessor mostBattlesWonUiProcessor, 
            Slot272LeaderBoardWinHistoryPopupDto popupDto) 
            : base(stageHolder, uiControlFactory, soundProvider, mostFreeSpinsUiProcessor, topFreeSpinsWinUiProcessor, mostBattlesWonUiProcessor, popupDto.Category)
        {
            _contestsController = contestsController;
            _popupDto = popupDto;
        }

        protected override async void OnStart()
        {
            // The base OnStart is async void, so it returns at its first await and the history
            // request below starts while the popup is being shown.
            base.OnStart();

            try
            {
                var token = _stageHolder.CurrentStage.StageCancellationToken;
                await _contestsController.UpdateWinHistoryAsync(token);
            }
            catch (OperationCanceledException) { }
        }

        protected override void Subscribe()
        {
            // Called from the base constructor before _contestsController and _popupDto are
            // assigned, so this uses only Processors.
            Processors.ForEach(x =>
                x.WinHistoryUpdated += OnDataUpdated);
        }

        protected override void Unsubscribe()
        {
            Processors.ForEach(x =>
                x.WinHistoryUpdated -= OnDataUpdated);
        }

        protected override IList<LeaderBoardWinHistoryInfo> GetPopupData(Slot272LeaderBoardUiProcessor processor)
        {
            // Takes the first WinHistoryItemsCount entries. For example, a limit of 5 against 12
            // entries gives 5 rows, while 3 entries gives all 3.
            return processor.WinHistory.Take(_popupDto.WinHistoryItemsCount).ToList();
        }

        protected override void SetPopupData(Slot272LeaderBoardUiProcessor processor, IList<LeaderBoardWinHistoryInfo> data)
        {
            Popup.SetCategory(processor.Category);
            // Appends a colon to the player name for the header.
            Popup.SetName(processor.UserInfo.PlayerName + ":");
            // The info element is visible exactly when there are no rows to show.
            Popup.SetInfoVisible(processor.Category, data.Count == 0);
        }

        protected override void SetItemData(Slot272LeaderBoardWinHistoryItemUiControl item, LeaderBoardWinHistoryInfo data)
        {
            item.SetTime(data.Time);
            item.SetWinAmount(data.WinAmount);
            item.SetPosition(data.Rank);
        }

        protected override void SetPopupCategory()
        {
            // Only sets the initial category; SetPopupData sets the category again on every
            // refresh.
            Popup.SetCategory(_popupDto.Category);
        }
    }
}
