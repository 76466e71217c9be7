/*
 * Runs the respin prize grid placed under the "prize_grid_holder" node. CreateGridAsync must come
 * first because the grid and sound controls stay null until it runs. After that, SetGridValues and
 * ShowAppear fill and reveal cells, and CollectGridValuesAsync flies each icon's value to the
 * footer, showing any jackpot win and adding to a running total. Finally it plays the win
 * animations and writes the final total. A footer skip cancels a token linked to the slot token,
 * and RemoveGrid disposes both controls.
 */
using TelmeRia.Core;
using TelmeRia.Core.BaseGame;
using TelmeRia.Shared;
using TelmeRia.Shared.Slot.Components.Jackpot;
using TelmeRia.Slot.Footer;
using TelmeRia.Slot.Slot.Slot278.ReSpinsLogic.UI;
using Monosyne;
using Monosyne.Components;
using Monosyne.Ext;
using Monosyne.Scene.V3;
using Slots.Common.Helpers;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using TelmeRia.Slot.Scene;
using TelmeRia.Slot.Slot.Slot221.Jackpot;

namespace TelmeRia.Slot.Slot.Slot278.ReSpinsLogic.Controllers {
    public class Slot278PrizeGridController
    {
        private readonly ISpinStopFooter _footer;
        private readonly Lazy<ContainerNode> _holder;
        private readonly SlotUiControlFactory _factory;
        private readonly Slot278RespinPanelUpdater _updater;
        private readonly Slot278FlyIconController _controller;
        private readonly Slot278IconReplaceController _replacer;
        private readonly IJackpotPanel<Slot221JackpotPanelItem> _panel;

        private Slot278PrizeGridUiControl _grid;
        private Slot278PrizeGridSoundControl _gridSound;
        /// <summary>
        /// Replaced at the start of each collection, and OnSkip cancels whichever source is
        /// current.
        /// </summary>
        private CancellationTokenSource _skipToken = new CancellationTokenSource();

        public Slot278PrizeGridController(
            ISpinStopFooter footer,
            ISlotSceneProvider scene,
            SlotUiControlFactory factory,
            Slot278FlyIconController controller,
            Slot278IconReplaceController replacer,
            Slot278RespinPanelUpdater updater, 
            IJackpotPanel<Slot221JackpotPanelItem> panel)
        {
            _panel = panel;
            _footer = footer;
            _updater = updater;
            _factory = factory;
            _replacer = replacer;
            _controller = controller;
            _holder = new Lazy<ContainerNode>(() => scene.SlotScene.FindById<ContainerNode>("prize_grid_holder"));
        }

        public async Task CreateGridAsync(CancellationToken token) {
            _grid = await _factory.CreateAndInitializeAsync<Slot278PrizeGridUiControl>(_holder.Value, token).WithCancellation(token);
            
            _gridSound = await _factory.CreateAndInitializeAsync<Slot278PrizeGridSoundControl>(_holder.Value, token).WithCancellation(token);
        }

        public void SetGridValues(IList<PrizeGridItemData> prizes, IList<PrizeGridItemData> icons) {
            // An icon at the same position overrides the prize's jackpot and value. With no icon
            // there, the prize's own data is used.
            foreach (var prize in prizes) {
                var iconPrize = new PrizeGridItemData {
                    Position = prize.Position,
                    Jackpot = icons.FirstOrDefault(x => x.Position == prize.Position)?.Jackpot ?? prize.Jackpot,
                    Value = icons.FirstOrDefault(x => x.Position == prize.Position)?.Value ?? prize.Value
                };

                _grid.Set(iconPrize);
            }
        }

        public ContainerNode GetItem(int index)
        {
            return _grid.GetItem(index);
        }

        public async Task CollectGridValuesAsync(IList<PrizeGridItemData> grid, IList<PrizeGridItemData> icons, long startWinAmount, long resultWinAmount, CancellationToken slotToken) {
            _skipToken = new CancellationTokenSource();
            // The linked token cancels when either the slot token or a skip cancels, and it
            // governs only the fly phase.
            var token = CancellationTokenSource.CreateLinkedTokenSource(slotToken, _skipToken.Token).Token;
            
            ToSkip();
            // The updater receives the number of gold icons before any fly starts.
            _updater.Start(icons.Count(x => x.Gold));
            
            // Running total passed to each fly. Example: starting from 100 with icon values 20 and
            // 30, the totals sent are 120 and then 150.
            var totalWin = startWinAmount;
            await _controller.CreateFlyAsync(_grid, token);

            foreach (var icon in icons) {
                var tasks = new List<Task>();
                var index = icon.Position;
                
                // Icons are handled one at a time. Each iteration waits for its jackpot win and
                // fly together before moving to the next icon.
                _replacer.ChangeSingleIcon(index);
                
                // A jackpot id of zero or more selects the matching panel item, and a negative id
                // means no jackpot win.
                if (icon.Jackpot >= 0) {
                    tasks.Add(_panel.GetItem(i => i.JackpotId == icon.Jackpot).ShowWinAsync(token));
                }

                totalWin += icon.Value;
                tasks.Add(_controller.MoveToFooterAsync(_grid, index, totalWin, icon.Gold, token));
                await Task.WhenAll(tasks);
            }
            
            var tasksWin = new List<Task>();
            
            foreach (var icon in icons) {
                // First throws if no grid entry shares the icon's position, so every icon position
                // must exist in the grid.
                var prize = grid.First( x => x.Position == icon.Position);
                // The win animations use the slot token rather than the linked one, so a skip does
                // not cut them short.
                tasksWin.Add(_grid.WinAsync(prize, slotToken));
            }
            
            if (tasksWin.Count > 0) {
                _gridSound.PlayWinSound();
            }
            
            await Task.WhenAll(tasksWin);
            
            // Returns here if the footer is absent or the slot token is cancelled, which leaves
            // the final total, skip disabling and cleanup undone.
            if (_footer == null || slotToken.IsCancellationRequested) return;

            // The footer ends on the supplied result amount, not on the running total.
            _footer.SetTotalWin(resultWinAmount);
            ToDisableSkip();
            
            _replacer.ClearIconsAfterReplaces();

            _controller.RemoveFromHolder(slotToken);
        }

        public void ShowAppear(IList<PrizeGridItemData> icons) {
            if (icons.Count > 0) {
                // The landing sound plays once per batch, and only when at least one icon lands.
                _gridSound.PlayLandingSound();
            }
            
            foreach (var icon in icons) {
                _grid.ShowAppear(icon);
            }
        }

        public Task ShowAsync(CancellationToken token) {
            return _grid.ShowAsync(token);
        }
        
        public void Restore() {
            // Does nothing when no grid exists, for example after RemoveGrid.
            _grid?.Restore();
        }

        public void RemoveGrid() {
            _grid.Hide();
            _holder.Value.RemoveChild(_grid, ComponentRemoveMode.Dispose);
            _holder.Value.RemoveChild(_gridSound, ComponentRemoveMode.Dispose);
            // Cleared so a later Restore does nothing; a new CreateGridAsync is needed before the
            // grid is used again.
            _grid = null;
        }
        
        private void ToSkip() {
            _footer.OnSkipPressed += OnSkip;
            _footer.ToSkip();
        }

        private void ToDisableSkip() {
            _footer.DisableSkip();
            _footer.ToBusyStop();
            // The handler is detached here and also in OnSkip, so one collection reacts to at most
            // one skip.
            _footer.OnSkipPressed -= OnSkip;
        }

        private void OnSkip() {
            _skipToken.Cancel();
            _footer.OnSkipPressed -= OnSkip;
            // After cancelling, the updater is told to actualize its state.
            _updater.Actualize();
        }
    }
}
