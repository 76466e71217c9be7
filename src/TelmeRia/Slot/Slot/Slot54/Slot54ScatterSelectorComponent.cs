/*
 * Runs this slot's scatter choice. When the reels start a scatter it opens a selector popup,
 * requests the result for the chosen option, shows the outcome and, once the popup closes, resumes
 * the reels with the free-spin request. Load must come before Initialize, which subscribes to
 * StartScatter through the stored context, and Deinitialize removes that subscription. The cheat
 * area is switched off while the popup is open and switched back on when it closes.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using TelmeRia.Core.BaseGame;
using TelmeRia.Core.EventArgs.FreeSpins;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Shared.Slot.Events;
using TelmeRia.Slot.CheatArea;
using TelmeRia.Slot.Components.Scatter.Selector;
using TelmeRia.Slot.SlotCommon;
using Slots.Common;
using Monosyne;
using Monosyne.Utils;
using ReelsEngine;

namespace TelmeRia.Slot.Slot.Slot54
{    
    public class Slot54ScatterSelectorComponent : Components.SlotComponent
    {
        private AbstractCheatArea _cheatArea;
        private LoadContext _context;
        private TelmeRia.Core.ReelNetAPI.ScatterInfo _selectedScatterInfo;

        protected ScatterSelectorPopup Popup;

        public override void Load(LoadContext context)
        {
            _context = context;
        }

        public override void Initialize()
        {
            base.Initialize();
            _cheatArea = MachineEnvironment.CheatArea;

            _context.ReelsGame.StartScatter += OnStartScatter;
        }

        private void OnStartScatter(System.Collections.Generic.List<System.Collections.Generic.List<int>> viewReels)
        {
            _cheatArea.Active = false;
            // A new popup is created for each scatter and kept in Popup, which the later handlers
            // use.
            Popup = CreatePopup();
            Popup.ScatterSelected += OnScatterSelected;
            Popup.OnClosed += OnPopupClosed;
            ((IEventPublisher)MachineEnvironment.EventAggregator).SendMessageAsync(new SlotEvents.ShowPopupV3Event(Popup, new TaskCompletionSource<bool>()), null);
        }

        protected virtual ScatterSelectorPopup CreatePopup()
        {
            return MachineEnvironment.SlotUiControlFactory.CreateAndInitialize<ScatterSelectorPopup>();
        }

        protected virtual async void OnScatterSelected(int id)
        {
            // The handler unsubscribes before awaiting, so a further selection on the same popup
            // is ignored while the request runs.
            Popup.ScatterSelected -= OnScatterSelected;
            var responseScatter = await _context.DoScatterRequestAsync(id);

            // ScatterInfos is indexed by the chosen id. A null response or entry skips the count
            // update and leaves the popup without a result.
            var selectedScatterInfo = responseScatter?.ScatterInfos[id];
            if (selectedScatterInfo != null)
            {
                _selectedScatterInfo = selectedScatterInfo;

                var freeSpinsCount = selectedScatterInfo.FreeSpinCount;
                ((IEventPublisher)MachineEnvironment.EventAggregator).SendMessageAsync(new UpdateCount(freeSpinsCount, freeSpinsCount, 0), null);

                ShowResult(responseScatter, id);
            }
        }

        protected virtual void ShowResult(ScatterResponse responseScatter, int id)
        {
            // Passes the ids of all returned options, in response order, together with the chosen
            // id.
            Popup.ShowResult(responseScatter.ScatterInfos.Select(info => info.Id).ToArray(), id);
        }


        protected virtual void OnPopupClosed(Unit result)
        {
            ((IEventPublisher)MachineEnvironment.EventAggregator).SendMessageAsync<SlotEvents.FreeSpinInResult>(null);
            ((IEventPublisher)MachineEnvironment.EventAggregator).SendMessageAsync(new SlotEvents.ScatterIsFinished{FreeSpinModeId = _selectedScatterInfo?.Id?? 0}, null);
            // The next request reuses the free-spin request action. Moving the reels to
            // MakeRequest afterwards makes them continue with that request.
            _context.ReelsGame.GameLogic.ScatterToMakeRequest.Action = _context.ReelsGame.GameLogic.FreeSpinToMakeRequest.Action;
            ReelsStates.GoTo(_context.ReelsGame.GameLogic, ReelsStates.MakeRequest);
            _cheatArea.Active = true;
        }

        public override void Deinitialize()
        {
            _context.ReelsGame.StartScatter -= OnStartScatter;
            base.Deinitialize();
        }
    }
}
