/*
 * Drives the wheel-bonus sequence that ends a respin round and returns the reels to regular play,
 * building on the base switcher's train and sock state. Initialize caches scene nodes, including
 * pointer and loss-effect maps keyed by reel id. SwitchToRegularAsync flies the selected items to
 * the wheel, spins it, marks the reels that got nothing, and calls PayWinsAsync, which pays each
 * selected reel's prize in ascending order and totals credits and free spins. Afterwards the
 * overlays are reset and _allSocks and the train are cleared, so the next round starts empty.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using TelmeRia.Core.BaseGame.Config;
using TelmeRia.Shared.Slot.EnvironmentComponents.Decorators;
using static TelmeRia.Shared.Slot.Events.SlotEvents;
using TelmeRia.Shared.Slot.MultiEngine;
using TelmeRia.Shared.Slot.SlotCommon;
using TelmeRia.Shared.Slot.SlotCommon.Slot248;
using TelmeRia.Slot.Components;
using TelmeRia.Slot.Footer;
using TelmeRia.Slot.MultiEngine.ActivityDetectors.FreeSpins;
using TelmeRia.Slot.MultiEngine.ActivityDetectors.ReSpins;
using TelmeRia.Slot.Scene;
using TelmeRia.Slot.Slot.Slot240.FreeSpins;
using TelmeRia.Slot.Slot.Slot248;
using TelmeRia.Slot.Slot.Slot248.Train;
using TelmeRia.Slot.Slot.Slot271.Wheel;
using TelmeRia.Slot.SlotCommon;
using Monosyne;
using Monosyne.Ext;
using Monosyne.Scene.V3;
using Slots.Common;
using Slots.Common.API.Model.Machine;
using Slots.Common.Helpers;
using Slots.Common.StagesBase;
using Slots.Common.Utils;

namespace TelmeRia.Slot.Slot.Slot271
{
    internal class Slot271Switcher : Slot248Switcher
    {
        /// <summary>
        /// Pointer nodes by reel id, shown for each reel in _allSocks while the wheel spins.
        /// </summary>
        private Dictionary<int, AbstractNode> _pointers;
        /// <summary>
        /// Loss-effect nodes by reel id, played on reels absent from _allSocks.
        /// </summary>
        private Dictionary<int, AbstractNode> _looses;
        private AbstractNode _stateBonusWheel;
        private AbstractNode _goldenFrameAnim;
        private AbstractNode _shadowBg;
        /// <summary>
        /// Milliseconds PayWinsAsync waits after starting the prize animations before paying the
        /// first reel.
        /// </summary>
        private const int ShowWinDelay = 2300;

        private IGraphicsSlotParams _slotParams;
        private IGameConfig _gameConfig;
        private IMultiEngineIconEnumerators _iconEnumerator;
        private ISpinStopFooter _spinStopFooter;
        private IWheelSound _wheelSound;

        public Slot271Switcher(
            IInitialReelsSetter reelsSetter,
            ITrainController trainController,
            ITrainCarriages trainCarriages,
            ITrainPrizes trainPrizes,
            IActivityReSpinDetector respinsDetector,
            IActivityFreeSpinsDetector freeSpinsDetector,
            IEventAggregator eventAggregator,
            ISlotSceneProvider sceneProvider,
            IStageHolder stageHolder,
            IGraphicsSlotParams slotParams,
            IGameConfig gameConfig,
            IMultiEngineIconEnumerators iconEnumerator,
            ISpinStopFooter spinStopFooter,
            IMultiReelEngine multiReelEngine,
            IWheelSound wheelSound) : base(
            reelsSetter
            , trainController
            , trainCarriages
            , trainPrizes
            , respinsDetector
            , freeSpinsDetector
            , eventAggregator
            , sceneProvider
            , stageHolder
            , multiReelEngine)
        {
            _slotParams = slotParams;
            _gameConfig = gameConfig;
            _iconEnumerator = iconEnumerator;
            _spinStopFooter = spinStopFooter;
            _wheelSound = wheelSound;
        }

        public override void Initialize()
        {
            base.Initialize();

            _stateBonusWheel = _sceneProvider.SlotScene.FindById<AbstractNode>("state_bonus_wheel");
            _goldenFrameAnim = _sceneProvider.SlotScene.FindById<AbstractNode>("golden_frame_anim");
            _shadowBg = _sceneProvider.SlotScene.FindById<AbstractNode>("shadow_bg");
            // Later code indexes these maps by ids from _allSocks, so each such id must be a key
            // here.
            _pointers = GetReelChilds(_sceneProvider.SlotScene.FindById<AbstractNode>("pointers"), _slotParams.ReelCount);
            _looses = GetReelChilds(_sceneProvider.SlotScene.FindById<AbstractNode>("loose_effect"), _slotParams.ReelCount);
        }

        protected override async Task SwitchToRegularAsync(IReadOnlyList<int> prizes, IReadOnlyList<int> win, CancellationToken token)
        {
            // The train gets this spin's prizes and wins before it is rolled out and started
            // below.
            _trainController.SetPrizes(prizes);
            _trainController.SetWins(win);
            
            await RollOutSocksAsync(token);
            
            ShowCover();
            _shadowBg.PostStateMachineEvent("show");
            _wheelSound.FlightToWheel();
            
            // The flight animation is awaited for every selected reel before the train rolls out,
            // and cancellation stops the sequence at this point.
            await AnimAllWinItems(_talls, "flight_to_wheel", token);
            token.ThrowIfCancellationRequested();
            
            _trainController.RollOut();
            
            _allSocks.OrderBy(x => x).ForEach(x => _pointers[x].PostStateMachineEvent("show"));
            _stateBonusWheel.PostStateMachineEvent("wheel_show");
            _goldenFrameAnim.PostStateMachineEvent("anim");
            await _trainController.RollStartAsync(token);
            
            // Runs after the wheel stops, so loss effects appear with the results.
            // HideLostPosition later resets the same reels because _allSocks is cleared only at
            // the very end.
            ShowLostPosition();
            _goldenFrameAnim.PostStateMachineEvent("hide");
            
            await PayWinsAsync(win, token);
            
            token.ThrowIfCancellationRequested();
            
            // Outside free spins, and not on the spin that starts them, the reel background
            // returns to default and PopupIsClosed is sent. Otherwise the footer is put into its
            // busy-stop state instead.
            if (!IsFreeSpinsActive() && !_freeSpinsDetector.IsFirstFreeSpin(CurrentResponse, PreviousResponse))
            {
                await _reelBg.PostStateMachineEventAsync("default", token);
                _eventAggregator.SendMessage<PopupIsClosed>();
            }
            else
            {
                _spinStopFooter.ToBusyStop();
            }

            token.ThrowIfCancellationRequested();

            HideCovers();
            HideTalls();
            HideLighting();
            HideLostPosition();
            _shadowBg.PostStateMachineEvent("default");
            _jackpot.PostStateMachineEvent("show");

            // Restores the first icon enumerator's spined reels from the regular config, copying
            // each inner list so later changes don't reach the config.
            _iconEnumerator.IconEnumerators[0].SetSpinedReels(
                _gameConfig.RegularSpinConfig.SpinedReels.Select(x => new List<int>(x)).ToList());
            // Cleared only after HideLostPosition, which still needs the selected reels to pick
            // which loss effects to reset.
            _allSocks.Clear();
            _trainController.Reset();
        }

        private void ShowLostPosition()
        {
            _looses.Where(x => !_allSocks.Contains(x.Key)).ForEach(x => x.Value.PostStateMachineEvent("loose"));
        }

        private void HideLostPosition()
        {
            _looses.Where(x => !_allSocks.Contains(x.Key)).ForEach(x => x.Value.PostStateMachineEvent("default"));
        }

        protected override async Task PayWinsAsync(IReadOnlyList<int> wins, CancellationToken token)
        {
            // HandleWinAsync adds to these totals through ref as each reel's prize is paid.
            var totalFs = 0;
            var respinTotalWin = 0L;
            
#pragma warning disable 4014
            // These animations and sounds start without being awaited. The fixed ShowWinDelay wait
            // below gives them time to play before the payouts.
            AnimAllWinItems(_prizes, "prize", token);
            _wheelSound.PrizeSelector();
            AnimJackpots(wins, "anim");
#pragma warning restore 4014

            await GameTimer.Wait(ShowWinDelay, token: token);
            
            foreach (var sockId in _allSocks.OrderBy(x=>x))
            {
                // wins is indexed by reel id and holds an index into AllPrizes. For example, with
                // _allSocks {3, 1}, reel 1 is paid first from AllPrizes[wins[1]], then reel 3.
                var wheelPrize = _trainPrizes.AllPrizes[wins[sockId]];
                
                await HandleWinAsync(wheelPrize, ref respinTotalWin, ref totalFs).WithCancellation(token);

                // Each reel's payout ends with a wait on its tall item before the next reel is
                // paid.
                await WaitForPrizeStaticAsync(_talls[sockId], token);
            }
            
            _stateBonusWheel.PostStateMachineEvent("default");
            _wheelSound.JackpotPanelStop();
            AnimJackpots(wins, "default");
            _wheelSound.PrizeSelectorStop();
            AnimAllWinItems(_prizes, "default", token);
            
            // The end popup and Win message are skipped only on the last free spin when this round
            // won no free spins. For example, totalFs 2 on the last free spin still shows them.
            if (!(_freeSpinsDetector.IsLastFreeSpin(CurrentResponse, PreviousResponse) && totalFs == 0))
            {
                await ShowRespinsEndPopupAsync(respinTotalWin, totalFs, token);
                _eventAggregator.SendMessage(new Win(respinTotalWin, 0));
            }

            // Set after the popup, so the response carries the summed respin credits.
            CurrentResponse.WinAmount = respinTotalWin;
        }

        /// <summary>
        /// Starts one state-machine event per selected reel in ascending order and returns a task
        /// that completes when all of them finish. Every id in _allSocks must be a key in items.
        /// </summary>
        private Task AnimAllWinItems(Dictionary<int, AbstractNode> items, string anim, CancellationToken ct)
        {
            var tasks = new List<Task>();

            foreach (var sockId in _allSocks.OrderBy(x=>x))
            {
                tasks.Add(items[sockId].PostStateMachineEventAsync(anim, ct));
            }

            return Task.WhenAll(tasks).WithCancellation(ct);
        }
        
        /// <summary>
        /// Posts anim to the jackpot panel child for each selected reel whose prize is a jackpot.
        /// It plays the panel sound once if at least one jackpot was found.
        /// </summary>
        private void AnimJackpots(IReadOnlyList<int> wins, string anim)
        {
            var isJackpot = false;

            foreach (var sockId in _allSocks.OrderBy(x => x))
            {
                var wheelPrize = _trainPrizes.AllPrizes[wins[sockId]];

                if (wheelPrize.Type != PrizeType.Jackpot) continue;
                
                isJackpot = true;
                _jackpot.FindById<AbstractNode>(GetJackpotEvent(wheelPrize)).PostStateMachineEvent(anim);
            }

            if (isJackpot)
            {
                _wheelSound.JackpotPanel();
            }
        }
        
        private void HideLighting()
        {
            // Resets every pointer, not only the ones shown for selected reels.
            _pointers.ForEach(x=> x.Value.PostStateMachineEvent("default"));
        }
    }
}
