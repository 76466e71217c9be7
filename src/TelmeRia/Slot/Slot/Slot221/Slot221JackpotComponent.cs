/*
 * Presents jackpot wins gathered during a spin. Initialize fills the jackpot panel from the
 * builder and subscribes to each jackpot item's Won event, whose handler only records the item.
 * Run refreshes the data provider first. When wins are recorded, it holds the awaiter while each
 * jackpot's cash-icon animation and panel win action play and Won events are forwarded, then
 * clears the record. Unsubscribe detaches the same handlers that Initialize attached.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using TelmeRia.Core;
using TelmeRia.Core.BaseGame;
using TelmeRia.Core.Factory;
using TelmeRia.Shared.Slot.Common.Events;
using TelmeRia.Shared.Slot.Components.Jackpot;
using TelmeRia.Shared.Slot.Components.Jackpot.DataProviders;
using TelmeRia.Shared.Slot.Events.Jackpot;
using TelmeRia.Slot.Components;
using TelmeRia.Slot.Slot.Slot221.Jackpot;
using TelmeRia.Slot.Slot.Slot221.ScatterPay;
using Monosyne;
using Monosyne.Actions.Interval;
using Monosyne.Ext;
using ReelsEngine.V2ToV3Migration;
using Slots.Common;
using Slots.Common.API.Model.Machine;
using Slots.Common.Console;
using Slots.Common.Utils;

namespace TelmeRia.Slot.Slot.Slot221
{
    public class Slot221JackpotComponent : SlotComponent, IRunnerComponent
    {
        private readonly ISlot221JackpotConfig _config;
        private readonly IJackpotDataProvider _dataProvider;
        private readonly IJackpotPanel<Slot221JackpotPanelItem> _panel;
        private readonly ISlot221CashIconAnimationController _animationController;

        /// <summary>
        /// Filled by OnJackpotWon and cleared in Run once processing ends; a jackpot won several
        /// times appears once per win.
        /// </summary>
        private readonly IList<IJackpotItem> _wonItems = new List<IJackpotItem>();
        
        private IFramePulse _framePulse;

        public Slot221JackpotComponent(
            IJackpotDataProvider dataProvider,
            ISlot221CashIconAnimationController animationController,
            ISlot221JackpotConfig config,
            IJackpotPanel<Slot221JackpotPanelItem> panel)
        {
            _dataProvider = dataProvider;
            _animationController = animationController;
            _config = config;
            _panel = panel;
        }

        public override void Initialize()
        {
            base.Initialize();
            _framePulse = MachineEnvironment.Game.FramePulse;

            foreach (var panelItem in new Slot221JackpotPanelBuilder(_dataProvider, MachineEnvironment.SlotScene).Build())
            {
                _panel.AddItem(panelItem);
            }
            
            foreach (var jackpotItem in _dataProvider.Items)
            {
                jackpotItem.Won += OnJackpotWon;
            }
        }

        private void OnJackpotWon(IJackpotItem item)
        {
            _wonItems.Add(item);
        }

        /// <summary>
        /// Because this is async void, the runner learns about the pending work only through the
        /// awaiter, so AddRef is taken before the first await and released after processing.
        /// </summary>
        public async void Run(Awaiter<bool> awaiter)
        {
            // Update runs before the count check, so any Won events it raises are recorded in time
            // to be processed on this run.
            _dataProvider.Update();
                                    
            if (_wonItems.Count == 0)
            {
                return;
            }
            
            awaiter.AddRef();
            await ProcessWinItemsAsync();
            awaiter.Release();
                                                            
            _wonItems.Clear();
        }

        private async Task ProcessWinItemsAsync()
        {
            // One single-element array is reused for every group, since the animation controller
            // takes a list but each jackpot animates on its own.
            var animModelList = new Slot221CashIconAnimationModel[1];
            // Groups are visited by ascending jackpot id; for example, wins for ids 3, 1, 3
            // animate jackpot 1 and then jackpot 3 once each, and jackpot 3 then sends two Won
            // events.
            foreach (var group in _wonItems.GroupBy(i => i.Id).OrderBy(i => i.Key))
            {
                // First throws when no panel item has this jackpot id, and the config indexer
                // throws when the id has no progress icon entry.
                var panelItem = _panel.Items.First(i => i.JackpotId == group.Key);
                var winAmount = _dataProvider.GetJackpotItemById(group.Key).WinAmount;
                // Icons are found in the current response by the jackpot's progress icon id, and
                // their count becomes the model's third argument.
                var icons = CurrentResponse.FindIcons(_config.JackpotIconsProgressIds[group.Key]);
                var animModel = new Slot221CashIconAnimationModel(icons, winAmount, icons.Count);
                animModelList[0] = animModel;
            
                // The cash-icon animation and the panel's win action run side by side, and both
                // finish before any Won event is forwarded.
                await _framePulse.StartActionAsync(new ParallelInterval(
                    _animationController.CreateAnimation(animModelList),
                    panelItem.GetWinAction()));
            
                foreach (var jackpotItem in group)
                {
                    // Passes level 1, whereas the bonus processor passes its own wheel level; each
                    // event's task is awaited before the next event is sent.
                    var evt = new JackpotEvents.Won(jackpotItem, 1);
                    MachineEnvironment.EventAggregator.SendMessage(evt);
                    await evt.Task;
                }
            }
        }
        
        public override void Unsubscribe()
        {
            foreach (var jackpotItem in _dataProvider.Items)
            {
                jackpotItem.Won -= OnJackpotWon;
            }
            base.Unsubscribe();
        }

        public override void Dispose()
        {
            _panel?.Dispose();
            base.Dispose();
        }
    }
}
