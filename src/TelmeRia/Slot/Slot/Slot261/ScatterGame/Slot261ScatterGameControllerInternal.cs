/*
 * Runs the scatter choice that starts free spins. PlayAsync builds the selector popup, fills its
 * slots from the mini-game feature of the current spin response, shows it as a modal popup and
 * waits for the first selection. It then sends the choice to the server, highlights it, closes the
 * popup and waits for the popup to finish. After that, StartFreeSpins writes the chosen free-spin
 * count into the current response and broadcasts it. Backing out of the popup sends a SlotCanceled
 * message instead.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Shared.ServiceFacade;
using TelmeRia.Slot.Slot.Slot261.WalkingIcons;
using TelmeRia.Shared;
using TelmeRia.Shared.Slot.Events;
using TelmeRia.Core.EventArgs.FreeSpins;
using Core.Utils;
using Monosyne;
using Slots.Common;
using Slots.Common.API.Model.Machine;
using Slots.Common.API.Model.Machine.Features;
using Slots.Common.StagesBase;
using Slots.Common.Utils;

namespace TelmeRia.Slot.Slot.Slot261.ScatterGame
{
    public class Slot261ScatterGameController
    {
        private readonly SlotUiControlFactory _factory;
        private readonly IStageHolder _stageHolder;
        private readonly IMachineServiceFacade _serviceFacade;
        private readonly IEventAggregator _eventAggregator;
        private readonly IResponseProvider<SpinResponse> _responseProvider;
        private readonly Slot261RandomWalkingIconsDataProvider _iconsDataProvider;
        private readonly Slot261ScatterGameDataProvider _scatterDataProvider;
        /// <summary>
        /// Sent along with the selection in the scatter request.
        /// </summary>
        private readonly int _gameId;

        public Slot261ScatterGameController(SlotUiControlFactory factory, IStageHolder stageHolder,
            IMachineServiceFacade serviceFacade, IEventAggregator eventAggregator,
            IResponseProvider<SpinResponse> responseProvider, Slot261RandomWalkingIconsDataProvider iconsDataProvider,
            Slot261ScatterGameDataProvider scatterDataProvider, int gameId)
        {
            _factory = factory;
            _stageHolder = stageHolder;
            _serviceFacade = serviceFacade;
            _eventAggregator = eventAggregator;
            _responseProvider = responseProvider;
            _iconsDataProvider = iconsDataProvider;
            _scatterDataProvider = scatterDataProvider;
            _gameId = gameId;
        }

        public async Task PlayAsync(CancellationToken token)
        {
            token.ThrowIfCancellationRequested();

            Slot261ScatterGameSelectorPopup popup =
                await _factory.CreateAndInitializeAsync<Slot261ScatterGameSelectorPopup>(token);

            // Checked again after the awaited popup creation, before any handler or display work
            // starts.
            token.ThrowIfCancellationRequested();

            // Hooked before the popup is shown so a back navigation during the choice is caught,
            // and unhooked after Close.
            popup.OnNavigatedBack += OnPopupCancel;

            var scatterItems = _scatterDataProvider.GetData();
            
            // Item i goes to popup slot i, so the popup needs at least as many item buttons as the
            // feature has entries.
            for (var i = 0; i < scatterItems.Count; i++)
            {
                var item = scatterItems[i];
                popup.SetItemData(i, item.FreeSpinsAmount, item.WildsCount);
            }

            // Not awaited here: the selection is awaited while the popup is on screen, and this
            // task only after Close.
            Task<Unit> popupTask = _stageHolder.CurrentStage.Screen.ShowModalPopupV3Async(popup, token);

            // Completes with the index from the first Selected event; the popup disables all its
            // buttons on that click.
            var selection = await TaskUtils.FromEvent<int>(e => popup.Selected += e, e => popup.Selected -= e, token);
            
            token.ThrowIfCancellationRequested();
            
            // The selection is sent to the server before anything is highlighted, and the response
            // is not read here.
            await _serviceFacade.GetScatterAsync<ScatterMiniGameMessage, ScatterResponse>(
                ScatterRequestParams.FromSelection(selection, _gameId), token);

            await popup.HighlightSelectedItemAsync(selection, token);
            
            popup.Close();

            popup.OnNavigatedBack -= OnPopupCancel;

            await popupTask;
            
            // The selection index matches the slot order used when filling the popup.
            StartFreeSpins(scatterItems[selection]);
        }
        
        private void OnPopupCancel()
        {
            _eventAggregator.SendMessage<SlotEvents.SlotCanceled>();
        }
        
        /// <summary>
        /// Overwrites the current spin response so it reports a fresh free-spins run of the chosen
        /// size. It also sets the wild count used by the walking-icons data.
        /// </summary>
        private void StartFreeSpins(Slot261ScatterItem item)
        {
            _iconsDataProvider.SetIconsCount(item.WildsCount);
            
            var spinResponse = _responseProvider.Current;
            var fsCount = item.FreeSpinsAmount;

            spinResponse.CurrentFreeSpins = fsCount;
            spinResponse.TotalFreeSpins = fsCount;
            spinResponse.FreeSpins.Count = fsCount;
            spinResponse.FreeSpins.IsBegin = true;

            // Both messages are sent without awaiting their tasks.
            _eventAggregator.SendMessageAsync<UpdateCount>(new UpdateCount(fsCount, fsCount, 0));
            _eventAggregator.SendMessageAsync<Recovery>(new Recovery(fsCount, fsCount, 0, 0, 0));
        }
    }
    
    public class Slot261ScatterGameDataProvider
    {
        private readonly IResponseProvider<SpinResponse> _responseProvider;

        public Slot261ScatterGameDataProvider(IResponseProvider<SpinResponse> responseProvider)
        {
            _responseProvider = responseProvider;
        }
        
        public IList<Slot261ScatterItem> GetData()
        {
            // Converts each feature entry into an item, keeping the feature's order.
            return _responseProvider.Current.GetMiniGameFreeSpinsFeature()
                .ToConvertedList(i => new Slot261ScatterItem(i.FreeSpinsAmount, i.WildsAmount));
        }
    }
}
