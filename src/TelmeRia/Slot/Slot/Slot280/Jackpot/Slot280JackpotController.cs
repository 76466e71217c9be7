/*
 * Plays jackpot wins for Slot280. On the init-game state it fills the jackpot panel, collects the
 * per-jackpot animation nodes and subscribes to the Mega jackpot's Won event. On each stop state
 * it clears the Mega flag and refreshes jackpot data. ProcessJackpotsWinAsync finds jackpot icons
 * in the current response's view reels for every engine of a mode and plays each jackpot in turn,
 * then Mega if it fired, carrying a running total to the total-win animator.
 * ProcessJackpotWinAsync handles one jackpot from zero, and both end with the respin winbox delay.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Monosyne;
using Monosyne.Ext;
using ReelsEngine.V2ToV3Migration;
using Slots.Common.BlockingAction;
using TelmeRia.Core.BaseGame;
using TelmeRia.Core.BaseGame.GenericStateMachine;
using TelmeRia.Core.Conditions;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Shared;
using TelmeRia.Shared.Slot.Components.Jackpot;
using TelmeRia.Shared.Slot.SlotCommon.GameStateMachine;
using TelmeRia.Slot.Slot.Slot253.Jackpot;
using TelmeRia.Slot.Slot.Slot272.Footer;
using TelmeRia.Slot.Slot.Slot280.Config.Respin;
using TelmeRia.Slot.Slot.Slot280.Popups.Jackpot;
using TelmeRia.Slot.Slot.Slot280.ReSpins;
using TelmeRia.Slot.Slot.Slot280.SlotConfiguration;
using TelmeRia.Slot.Slot.Slot280.SlotSwitcher.SlotModes;
using TelmeRia.Slot.Scene;
using TelmeRia.Shared.Popups;

namespace TelmeRia.Slot.Slot.Slot280.Jackpot
{
    internal class Slot280JackpotController :  IDisposable
    {
        private readonly IFramePulse _framePulse;
        private readonly ISlot280RespinConfig _respinConfig;
        private readonly ISlotSceneProvider _sceneProvider;
        private readonly IGameStateMachine<SpinResponse> _stm;
        private readonly IResponseProvider<SpinResponse> _responseProvider;
        private readonly IJackpotDataProvider _jackpotDataProvider;
        private readonly Slot280SlotConfigurator _slotConfigurator;
        private readonly Slot280ViewReelsExtractor _viewReelsExtractor;
        private readonly IJackpotPanel<Slot253JackpotPanelItem> _jackpotPanel;
        private readonly IMachineOpenPopupManager _machineOpenPopupManager;
        private readonly ISlot272TotalWinAnimator _totalWinAnimator;
        private readonly ICondition _freeSpinsActiveCondition;

        /// <summary>
        /// Set by the Mega item's Won event and cleared on each stop, so it only reflects a Mega
        /// win since the last stop.
        /// </summary>
        private bool _isMegaJackpotWin;
        private int _megaJackpotId;
        /// <summary>
        /// Indexed directly by jackpot id when a win animation plays, so its order has to line up
        /// with the jackpot ids.
        /// </summary>
        private readonly List<Monosyne.Scene.V3.AbstractNode> _jackpotAnimations = new List<Monosyne.Scene.V3.AbstractNode>();

        public Slot280JackpotController(
            IFramePulse framePulse,
            ISlot280RespinConfig respinConfig,
            ISlotSceneProvider sceneProvider,
            IGameStateMachine<SpinResponse> stm,
            IResponseProvider<SpinResponse> responseProvider,
            IConditionProvider conditionProvider,
            IJackpotDataProvider jackpotDataProvider,
            Slot280SlotConfigurator slotConfigurator,
            Slot280ViewReelsExtractor viewReelsExtractor,
            IJackpotPanel<Slot253JackpotPanelItem> jackpotPanel,
            IMachineOpenPopupManager machineOpenPopupManager,
            ISlot272TotalWinAnimator totalWinAnimator
        )
        {
            _framePulse = framePulse;
            _respinConfig = respinConfig;
            _sceneProvider = sceneProvider;
            _stm = stm;
            _responseProvider = responseProvider;
            _jackpotDataProvider = jackpotDataProvider;
            _slotConfigurator = slotConfigurator;
            _viewReelsExtractor = viewReelsExtractor;
            _jackpotPanel = jackpotPanel;
            _machineOpenPopupManager = machineOpenPopupManager;
            _totalWinAnimator = totalWinAnimator;

            // Panel items, animation nodes and the Mega id are only filled in OnInitGame, so that
            // state must be entered before any jackpot processing.
            _stm.GetInitGame().Entered += OnInitGame;
            _stm.GetStop().Entered += OnStop;

            _freeSpinsActiveCondition = conditionProvider.GetCondition<ICondition>("IsFreeSpinsActive");
        }

        private void OnInitGame()
        {
            var jackpotPanelItems = new Slot253JackpotPanelBuilder(_jackpotDataProvider, _sceneProvider.SlotScene).Build();
            foreach (var item in jackpotPanelItems)
            {
                _jackpotPanel.AddItem(item);
            }

            // Animation nodes are looked up under the "jackpot_panel_anim" node by the
            // "jackpot_{0}_anim" name pattern.
            var jackpotAnimations = _sceneProvider.SlotScene.FindById<Monosyne.Scene.V3.AbstractNode>("jackpot_panel_anim")
                .FindAllByPattern<Monosyne.Scene.V3.ControlNode>("jackpot_{0}_anim");
            _jackpotAnimations.AddRange(jackpotAnimations);
            var megaJackpotItem = _jackpotDataProvider.GetJackpotItemByName(NamedJackpot.Mega);
            megaJackpotItem.Won += OnMegaJackpotWin;
            _megaJackpotId = megaJackpotItem.Id;
        }

        private void OnStop()
        {
            // Clearing the flag here keeps a Mega win from one spin from being played again on
            // later spins.
            _isMegaJackpotWin = false;
            _jackpotDataProvider.Update();
        }

        private void OnMegaJackpotWin(IJackpotItem item)
        {
            _isMegaJackpotWin = true;
        }

        private Task PlayJackpotWinAnimationAsync(int jackpotId, CancellationToken token)
        {
            // An id beyond the collected animations makes the list indexer throw
            // ArgumentOutOfRangeException.
            var jackpotWinAnim = _jackpotAnimations[jackpotId].GetAnimation("win");
            return _framePulse.StartActionAsync(jackpotWinAnim, token);
        }

        public async Task ProcessJackpotsWinAsync(Slot280GameMode mode, Slot280JackpotIconsProvider iconsProvider, CancellationToken token)
        {
            var jackpotIcons = iconsProvider.JackpotIcons;

            // Results from every engine of the mode are flattened into one list and sorted by
            // DrawableIndex, which fixes the order of animations and popups.
            var jackpotIconIndexes = _slotConfigurator.GetEngineIndexesByMode(mode)
                .Select(x => _viewReelsExtractor.ExtractViewReelsForEngine(_responseProvider.Current, x))
                .Select(x => x.Find(jackpotIcons))
                .SelectMany(x => x)
                .OrderBy(x => x.DrawableIndex)
                .ToList();

            // The running total starts from the previous response's free-spins amount during free
            // spins, else 0. With 500 and jackpots of 100 and 250, the animator gets 600 and then
            // 850.
            double total = _freeSpinsActiveCondition.IsSatisfied() ? _responseProvider.Previous.FreeSpinsAmount : 0;
            foreach (var iconIndex in jackpotIconIndexes)
            {
                // DrawableIndex is the key passed to GetJackpotId to pick the jackpot.
                var jackpotId = iconsProvider.GetJackpotId(iconIndex.DrawableIndex);
                var winAmount = await ProcessJackpotAsync(jackpotId, total, token);
                total += winAmount;
            }

            // Mega is played at most once, after every icon-triggered jackpot, and adds to the
            // same running total.
            if (_isMegaJackpotWin)
            {
                var winAmount = await ProcessJackpotAsync(_megaJackpotId, total, token);
                total += winAmount;
            }

            await GameTimer.Wait(_respinConfig.RespinWinboxUpdateDelay, _framePulse, token);
        }

        /// <summary>
        /// winAmount is the running total before this jackpot; the returned value is only this
        /// jackpot's own amount, so callers add it themselves.
        /// </summary>
        private async Task<long> ProcessJackpotAsync(int jackpotId, double winAmount, CancellationToken token)
        {
            var item = _jackpotDataProvider.GetJackpotItemById(jackpotId);

            await PlayJackpotWinAnimationAsync(jackpotId, token);

            // The popup is awaited before the total-win display changes, so the new total shows
            // only after the popup closes.
            await ShowJackpotPopupAsync(item.WinAmount, jackpotId, token);
            _totalWinAnimator.UpdateTotalWin(winAmount + item.WinAmount);

            return item.WinAmount;
        }

        /// <summary>
        /// A single jackpot starts from a zero base, so the total-win display shows just this
        /// jackpot's amount.
        /// </summary>
        public async Task<long> ProcessJackpotWinAsync(int jackpotId, CancellationToken token)
        {
            var winAmount = await ProcessJackpotAsync(jackpotId, 0, token);
            await GameTimer.Wait(_respinConfig.RespinWinboxUpdateDelay, _framePulse, token);
            return winAmount;
        }

        private Task ShowJackpotPopupAsync(double winAmount, int jackpotId, CancellationToken token)
        {
            var dto = new Slot280JackpotDto(winAmount, jackpotId);
            return _machineOpenPopupManager.OpenPopupAsync<Slot280JackpotPopupController, Slot280JackpotDto, Unit>(dto, token,
                BlockingActionCommandType.Laugh, true);
        }

        public void Dispose()
        {
            _stm.GetInitGame().Entered -= OnInitGame;
            _stm.GetStop().Entered -= OnStop;
            // The Mega item is looked up again by name so the same handler that OnInitGame
            // attached can be removed.
            _jackpotDataProvider.GetJackpotItemByName(NamedJackpot.Mega).Won -= OnMegaJackpotWin;
        }
    }
}
