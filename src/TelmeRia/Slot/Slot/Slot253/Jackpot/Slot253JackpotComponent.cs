/*
 * Runs Slot253's jackpot display. Initialize builds the panel items from the scene and hooks
 * reel-stop and jackpot-won events, and each entry into the Stop state refreshes jackpot data.
 * When the previous response still had respins, a stopping reel whose visible symbols are all cash
 * icons shows its gem light. In that case the stop also updates jackpot animations and respin
 * lights. A won jackpot is recorded in the last-jackpot provider. Outside respins it is paid at
 * once through the win updater and a popup, then cleared.
 */
using System.Linq;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Core.BaseGame.GenericStateMachine;
using Monosyne.Fsm;
using TelmeRia.Slot.Components;
using TelmeRia.Slot.MultiEngine;
using TelmeRia.Slot.Scene;
using TelmeRia.Slot.Slot.Slot253.Footer;
using TelmeRia.Slot.Slot.Slot253.Respin;
using TelmeRia.Shared.Slot.Components;
using TelmeRia.Shared.Slot.Components.Jackpot;
using TelmeRia.Shared.Slot.MultiEngine;
using TelmeRia.Shared.Slot.SlotCommon.GameStateMachine;

namespace TelmeRia.Slot.Slot.Slot253.Jackpot
{

    public class Slot253JackpotComponent : SlotComponent
    {
        private readonly ICashIconConfig _config;
        private readonly IMultiReelEngine _engine;
        private readonly ISlot253WinUpdater _updater;
        private readonly IGemController _gemController;
        private readonly IJackpotAnimationManager _manager;
        private readonly ISlotSceneProvider _sceneProvider;
        private readonly IJackpotDataProvider _dataProvider;
        private readonly IGameStateMachine<SpinResponse> _stm;
        private readonly ILastJackpotWonProvider _lastJackpot;
        private readonly IResponseProvider<SpinResponse> _response;
        private readonly IRespinLightsController _lightsController;
        private readonly ISlot253RespinController _respinController;
        private readonly IJackpotPanel<Slot253JackpotPanelItem> _panel;

        /// <summary>
        /// Cleared on each Stop entry and set by the first Won event after it, so later Won events
        /// before the next stop are ignored.
        /// </summary>
        private bool _wasJackpotWon;
        public Slot253JackpotComponent(
            IJackpotDataProvider dataProvider,
            IJackpotPanel<Slot253JackpotPanelItem> panel,
            ICashIconConfig config,
            IResponseProvider<SpinResponse> response,
            IMultiReelEngine engine,
            ISlotSceneProvider sceneProvider,
            ILastJackpotWonProvider lastJackpot,
            IRespinLightsController lightsController,
            IJackpotAnimationManager manager,
            IGemController gemController,
            ISlot253RespinController respinController,
            IGameStateMachine<SpinResponse> stm,
            ISlot253WinUpdater updater)
        {
            _stm = stm;
            _panel = panel;
            _engine = engine;
            _config = config;
            _manager = manager;
            _updater = updater;
            _response = response;
            _lastJackpot = lastJackpot;
            _dataProvider = dataProvider;
            _gemController = gemController;
            _sceneProvider = sceneProvider;
            _respinController = respinController;
            _lightsController = lightsController;
        }

        public override void Subscribe()
        {
            base.Subscribe();
            _stm.GetStop().Entered += OnStop;
        }

        public override void Unsubscribe()
        {
            _stm.GetStop().Entered -= OnStop;
            base.Unsubscribe();
        }

        public override void Initialize()
        {
            base.Initialize();
            foreach (var item in new Slot253JackpotPanelBuilder(_dataProvider, _sceneProvider.SlotScene).Build())
            {
                _panel.AddItem(item);
            }
            // Engine and jackpot events are hooked here and released in Deinitialize, apart from
            // the state-machine hooks in Subscribe.
            _engine.ReelStopped += OnReelStopped;
            foreach (var jackpot in _dataProvider.Items)
            {
                jackpot.Won += OnJackpotWon;
            }
        }

        private void OnReelStopped(EngineInfo info, int reel)
        {
            // Previous must be set by the time a reel stops. Any reel that fails the check has its
            // light hidden, which resets lights from earlier spins.
            if (IsReelFullOfCoins(reel) && _response.Previous.ReSpinCount > 0)
            {
                _gemController.ShowLight(reel);
            }
            else
            {
                _gemController.HideLight(reel);
            }
        }

        private void OnStop()
        {
            // Reset first so that one jackpot can be handled again for this spin.
            _wasJackpotWon = false;
            _dataProvider.Update();
            if (_response.Previous.ReSpinCount > 0)
            {
                _manager.UpdateJackpotAnimations();
                _lightsController.ShowLights();
            }
        }

        /// <summary>
        /// All is true for an empty reel, so a reel with no symbols counts as full.
        /// </summary>
        private bool IsReelFullOfCoins(int reel) => _response.Current.ViewReels[reel].All(x => _config.CashIconIds.Contains(x));

        private void OnJackpotWon(IJackpotItem item)
        {
            if (_wasJackpotWon)
            {
                return;
            }

            _lastJackpot.SetJackpot(item.Id, item.WinAmount);
            // During respins the jackpot is only recorded. The win animation provider later reads
            // it from _lastJackpot to build the panel and popup sequence.
            if (_response.Previous.ReSpinCount == 0)
            {
                WonJackpotWithoutRespin(item);
            }
            // Set in both branches, so a respin jackpot also blocks further Won events until the
            // next stop.
            _wasJackpotWon = true;
        }

        /// <summary>
        /// OnJackpotWon returns without waiting for this work to finish. The win is pushed before
        /// the popup is awaited. The item is recalculated with 0 as its second argument and the
        /// record is cleared only after the popup task completes.
        /// </summary>
        private async void WonJackpotWithoutRespin(IJackpotItem item)
        {
            _updater.UpdateWin();
            await _respinController.ShowJackpotPopupAsync(item.Id);
            _dataProvider.GetJackpotItemById(item.Id).Recalculate(item.Multiplier, 0, item.TotalBet);
            _lastJackpot.ClearJackpot();
        }

        public override void Deinitialize()
        {
            _engine.ReelStopped -= OnReelStopped;
            foreach (var jackpot in _dataProvider.Items)
            {
                jackpot.Won -= OnJackpotWon;
            }
            base.Deinitialize();
        }

        public override void Dispose()
        {
            // The null check covers a panel that was never created.
            _panel?.Dispose();
            base.Dispose();
        }
    }
}
