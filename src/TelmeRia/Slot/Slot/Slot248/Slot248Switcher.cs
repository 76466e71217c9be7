/*
 * Runs the switch into and out of a respin feature in which chosen reels are transformed and later
 * paid from a train of prizes. A SocksOnReels message stores the latest reel indices in _socks,
 * and the spin pipeline then calls Run. On the first respin, Run plays the reel transforms, shows
 * covers, swaps to the respin icon configuration and replaces reel icons. On the last respin, it
 * rolls out the train, pays each collected reel in reel order, shows the end popup and restores
 * the regular state. _allSocks carries collected reels across the spins of one feature, while
 * _socks is cleared after every Run, and Initialize rebuilds the respin state when a game resumes
 * with respins remaining.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using ZALVETIA.Common.UI.NodeSystem.Rewrite;
using TelmeRia.Core;
using TelmeRia.Core.BaseGame;
using TelmeRia.Core.EventArgs.FreeSpins;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Core.SlotNAPI;
using TelmeRia.Shared.Slot.Events;
using TelmeRia.Shared.Slot.MultiEngine;
using TelmeRia.Shared.Slot.SlotCommon.Slot248;
using TelmeRia.Slot.Components;
using TelmeRia.Slot.MultiEngine.ActivityDetectors.FreeSpins;
using TelmeRia.Slot.MultiEngine.ActivityDetectors.ReSpins;
using TelmeRia.Slot.RespinsSlot;
using TelmeRia.Slot.Scene;
using TelmeRia.Slot.Slot.Slot240.FreeSpins;
using TelmeRia.Slot.Slot.Slot248.Train;
using Monosyne;
using Monosyne.Core;
using Monosyne.Entities;
using Monosyne.Ext;
using Monosyne.Scene.Common;
using Monosyne.Scene.V3;
using Monosyne.Threading;
using ReelsEngine.Components;
using Slots.Common;
using Slots.Common.API.Model.Machine;
using Slots.Common.Helpers;
using Slots.Common.StagesBase;
using Slots.Common.Utils;
using TNode = Monosyne.Scene.V3.AbstractNode;

namespace TelmeRia.Slot.Slot.Slot248
{
    /// <summary>
    /// CurrentResponse, PreviousResponse, StartGameResponse and MachineEnvironment are not declared
    /// here and come from the base class.
    /// </summary>
    internal class Slot248Switcher : ListenerSlotComponent<SpinResult, RespinsStateMachine<SpinResponse>>,
        IListener<Slot248Events.SocksOnReels>,
        IRunnerComponent
    {
        /// <summary>
        /// Prize values are doubles, so they are matched within this absolute margin; for example,
        /// 2.505 matches 2.5 because the difference, 0.005, is below 0.01.
        /// </summary>
        private const double Tolerance = 0.01;
        private readonly IInitialReelsSetter _reelsSetter;
        protected readonly IActivityFreeSpinsDetector _freeSpinsDetector;
        private readonly IActivityReSpinDetector _respinsDetector;
        private readonly ITrainCarriages _trainCarriages;
        /// <summary>
        /// Reel indices already transformed in the current feature; it persists across respins
        /// until SwitchToRegularAsync clears it, and it stops a reel's transform from playing
        /// twice.
        /// </summary>
        protected readonly List<int> _allSocks;
        protected readonly IEventAggregator _eventAggregator;
        protected readonly ITrainPrizes _trainPrizes;
        protected readonly ITrainController _trainController;
        protected readonly ISlotSceneProvider _sceneProvider;
        private readonly IMultiReelEngine _multiReelEngine;
        /// <summary>
        /// Lazy defers reading ReelEngines[0] until CorrectIconId first needs it, instead of doing
        /// so in the constructor.
        /// </summary>
        private readonly Lazy<ReelEngine> _reelEngine;
        protected readonly IStageHolder _stageHolder;

        protected TNode _reelBg;
        /// <summary>
        /// Set only by Handle and reset to null at the end of every Run, so only a message received
        /// before the current Run is seen.
        /// </summary>
        protected IReadOnlyList<int> _socks;
        /// <summary>
        /// This dictionary and the next two are keyed by reel index from 0 to ReelCount - 1 and are
        /// filled in Initialize.
        /// </summary>
        protected Dictionary<int, TNode> _talls;
        protected Dictionary<int, TNode> _prizes;
        private Dictionary<int, TNode> _covers;
        protected TNode _jackpot;
        private TNode _respinPopup;

        public Slot248Switcher(IInitialReelsSetter reelsSetter, ITrainController trainController,
            ITrainCarriages trainCarriages, ITrainPrizes trainPrizes,
            IActivityReSpinDetector respinsDetector, IActivityFreeSpinsDetector freeSpinsDetector,
            IEventAggregator eventAggregator, ISlotSceneProvider sceneProvider, IStageHolder stageHolder,
            IMultiReelEngine multiReelEngine)
        {
            _reelsSetter = reelsSetter;
            _trainController = trainController;
            _trainCarriages = trainCarriages;
            _trainPrizes = trainPrizes;
            _respinsDetector = respinsDetector;
            _freeSpinsDetector = freeSpinsDetector;
            _eventAggregator = eventAggregator;
            _sceneProvider = sceneProvider;
            _allSocks = new List<int>();
            _stageHolder = stageHolder;
            _multiReelEngine = multiReelEngine;
            _reelEngine = new Lazy<ReelEngine>(() => _multiReelEngine.ReelEngines[0]);
        }

        public override void Initialize()
        {
            base.Initialize();
            _jackpot = _sceneProvider.SlotScene.FindById<TNode>("jackpot");
            _reelBg = _sceneProvider.SlotScene.FindById<TNode>("reel_bg_0");
            _respinPopup = _sceneProvider.SlotScene.FindById<TNode>("respin_start_popup");
            _talls = GetReelChilds(_sceneProvider.SlotScene.FindById<TNode>("tall_effect"),
                MachineEnvironment.SlotParams.ReelCount);
            _prizes = GetReelChilds(_sceneProvider.SlotScene.FindById<TNode>("prize_effect"),
                MachineEnvironment.SlotParams.ReelCount);
            _covers = GetReelChilds(_sceneProvider.SlotScene.FindById<TNode>("reel_cover"),
                MachineEnvironment.SlotParams.ReelCount);
            // A resumed game with respins still pending needs the respin visuals rebuilt before
            // any spin runs.
            if (StartGameResponse.ReSpinCount > 0)
            {
                OnRespinsRecovery(StartGameResponse);
            }

        }

        /// <summary>
        /// Looks up children named "reel_0" to "reel_{n-1}" under the parent; for example,
        /// reelsCount 5 gives keys 0 to 4.
        /// </summary>
        protected Dictionary<int, TNode> GetReelChilds(TNode parentNode, int reelsCount)
        {
            var nodes = new Dictionary<int, TNode>();

            for (int i = 0; i < reelsCount; i++)
            {
                nodes.Add(i, parentNode.FindById<TNode>($"reel_{i}"));
            }

            return nodes;
        }

        public void Handle(Slot248Events.SocksOnReels message)
        {
            _socks = message.Reels;
        }

        /// <summary>
        /// Because the method is async void, AddRef and Release tell the caller when the work
        /// finishes; cancellations are caught so Release is still reached.
        /// </summary>
        public async void Run(Awaiter<bool> awaiter)
        {
            awaiter.AddRef();
            var token = _stageHolder.CurrentStage.StageCancellationToken;

            // The two checks are independent, so if the detector reports a spin as both first and
            // last, the switch into respins runs and then the switch back.
            if (_respinsDetector.IsFirstReSpin(CurrentResponse, PreviousResponse))
            {
                try
                {
                    await SwitchToRespinAsync(token);
                } catch (OperationCanceledException) { }
            }

            if (_respinsDetector.IsLastReSpin(CurrentResponse, PreviousResponse))
            {
                // Free spins and plain respins use different carriage prize sets.
                var prizes = IsFreeSpinsActive()
                    ? _trainCarriages.FreeSpins
                    : _trainCarriages.ReSpins;

                try
                {
                    await SwitchToRegularAsync(prizes, ConvertToPrizes(CurrentResponse.GetWheelFeature()), token);
                } catch (OperationCanceledException) { }
            }

            _socks = null;
            awaiter.Release();
        }

        /// <summary>
        /// Maps each feature prize to the first AllPrizes key with the same type and a value within
        /// Tolerance, keeping input order and dropping prizes with no match. PayWinsAsync indexes
        /// the result by reel number, so entry i must belong to reel i.
        /// </summary>
        private IReadOnlyList<int> ConvertToPrizes(IList<WheelPrize> featurePrizes)
        {
            var prizes = new List<int>();

            foreach (var prize in featurePrizes)
            {
                foreach (var key in _trainPrizes.AllPrizes.Keys)
                {
                    var value = _trainPrizes.AllPrizes[key];

                    if (Math.Abs(value.Value - prize.Value) < Tolerance && value.Type == prize.Type)
                    {
                        prizes.Add(key);
                        break;
                    }
                }
            }

            return prizes;
        }

        /// <summary>
        /// The stages run in order: set prizes and wins, transform the last reels, cover, roll the
        /// train, pay, restore the background, reset visuals, then clear _allSocks and the train.
        /// Cancellation is checked between stages.
        /// </summary>
        protected virtual async Task SwitchToRegularAsync(IReadOnlyList<int> prizes, IReadOnlyList<int> win,
            CancellationToken token)
        {
            _trainController.SetPrizes(prizes);
            _trainController.SetWins(win);
            await RollOutSocksAsync(token);
            ShowCover();

            token.ThrowIfCancellationRequested();
            _trainController.RollOut();
            await _trainController.RollStartAsync(token);
            await PayWinsAsync(win, token);

            token.ThrowIfCancellationRequested();

            // Outside free spins, and when this is not the spin that starts them, the background
            // returns to default and the popup is reported closed; otherwise the footer is set to
            // busy-stop.
            if (!IsFreeSpinsActive() && !_freeSpinsDetector.IsFirstFreeSpin(CurrentResponse, PreviousResponse))
            {
                await _reelBg.PostStateMachineEventAsync("default", token);
                _eventAggregator.SendMessage<SlotEvents.PopupIsClosed>();
            }
            else
            {
                MachineEnvironment.Footer.ToBusyStop();
            }

            token.ThrowIfCancellationRequested();
            HideCovers();
            HideTalls();
            _jackpot.PostStateMachineEvent("show");
            // Each inner list is copied so the enumerator receives its own lists, not the
            // config's.
            MachineEnvironment.IconEnumerator.SetSpinedReels(
                MachineEnvironment.GameConfig.RegularSpinConfig.SpinedReels.Select(x => new List<int>(x)).ToList());
            _allSocks.Clear();
            _trainController.Reset();
        }

        protected void HideTalls()
        {
            _talls.ForEach(x => { x.Value.PostStateMachineEvent("default"); });
        }

        /// <summary>
        /// Starts the transform on every newly reported reel at once and records the reel right
        /// away, so a cancelled wait still leaves it marked. The animations get a default token,
        /// and only the wait for them is cut short by token.
        /// </summary>
        protected async Task RollOutSocksAsync(CancellationToken token)
        {
            if (_socks?.Any() == true)
            {
                var list = new List<Task>();

                foreach (int idx in _socks)
                {
                    token.ThrowIfCancellationRequested();

                    if (!_allSocks.Contains(idx))
                    {
                        var task = _talls[idx].PostStateMachineEventAsync("transform", default(CancellationToken));
                        _allSocks.Add(idx);
                        list.Add(task);
                    }
                }

                await Task.WhenAll(list).WithCancellation(token);
            }
        }

        /// <summary>
        /// Pays collected reels in ascending order; for example, reels {3, 1} are paid 1 then 3.
        /// Money and jackpot amounts add to respinTotalWin and free spin counts add to totalFs. The
        /// end popup and Win message are skipped only on the last free spin when no free spins were
        /// won, and WinAmount is always overwritten with the respin total.
        /// </summary>
        protected virtual async Task PayWinsAsync(IReadOnlyList<int> wins, CancellationToken token)
        {
            int totalFs = 0;
            long respinTotalWin = 0;

            foreach (int sockId in _allSocks.OrderBy(x => x))
            {
                _prizes[sockId].PostStateMachineEvent("prize");
                await _talls[sockId].PostStateMachineEventAsync("prize", token);

                var prize = _trainPrizes.AllPrizes[wins[sockId]];
                // Async methods cannot take ref parameters, so HandleWinAsync updates both totals
                // synchronously and returns a Task to await afterwards.
                await HandleWinAsync(prize, ref respinTotalWin, ref totalFs).WithCancellation(token);
                await WaitForPrizeStaticAsync(_talls[sockId], token);
            }

            if (!(_freeSpinsDetector.IsLastFreeSpin(CurrentResponse, PreviousResponse) && totalFs == 0))
            {
                await ShowRespinsEndPopupAsync(respinTotalWin, totalFs, token);
                _eventAggregator.SendMessage(new SlotEvents.Win(respinTotalWin, 0));
            }

            CurrentResponse.WinAmount = respinTotalWin;
        }

        /// <summary>
        /// Waits at most three frames for the "prize_static" state and then continues either way;
        /// it returns at once if the node is already there.
        /// </summary>
        protected async Task WaitForPrizeStaticAsync(TNode node, CancellationToken token)
        {
            int count = 0;

            while (node.GetCurrentStateId() != "prize_static" && count < 3)
            {
                await MachineEnvironment.Game.NextFrameActionPass;
                token.ThrowIfCancellationRequested();
                count++;
            }
        }

        /// <summary>
        /// Money adds its amount, FreeSpins adds its count, and Jackpot adds its amount and returns
        /// a task tied to the jackpot event; any other type contributes nothing.
        /// </summary>
        protected Task HandleWinAsync(WheelPrize prize, ref long totalWinAmount, ref int totalFsCount)
        {
            switch (prize.Type)
            {
                case PrizeType.Money:
                    totalWinAmount += CalclulateWin(prize);
                    break;
                case PrizeType.FreeSpins:
                    totalFsCount += HandleFreeSpinsWin(prize);
                    break;
                case PrizeType.Jackpot:
                    totalWinAmount += CalclulateWin(prize);
                    return HandleJackpotWinAsync(prize);
            }

            return Task.CompletedTask;
        }

        private long CalclulateWin(WheelPrize prize)
        {
            // The multiplier keeps its fraction and the product is rounded. For example, 2.5 with a
            // feature value of 100 gives 250.
            return (long) Math.Round(prize.Value * MachineEnvironment.BetManager.TotalFeatureValue);
        }

        /// <summary>
        /// The returned task completes after the event's task ends in any outcome and PopupIsOpened
        /// has been sent, because ContinueWith runs on every completion.
        /// </summary>
        private Task HandleJackpotWinAsync(WheelPrize prize)
        {
            var @event = new Slot248Events.JackpotEvent(CalclulateWin(prize), GetJackpotEvent(prize));
            _eventAggregator.SendMessage(@event);

            return @event.Task.ContinueWith(task =>
            {
                MachineEnvironment.EventAggregator.SendMessage<SlotEvents.PopupIsOpened>();
            });
        }

        /// <summary>
        /// The index is the rank of the prize's value among all jackpot values sorted ascending;
        /// for example, values 500, 50 and 100 sort to 50, 100, 500, so prize 100 gives index 1.
        /// </summary>
        protected string GetJackpotEvent(WheelPrize prize)
        {
            int index = _trainPrizes.AllPrizes
                .Where(x => x.Value.Type == PrizeType.Jackpot)
                .Select(x => x.Value.Value)
                .OrderBy(x => x)
                .FirstIndexOf(x => Math.Abs(x - prize.Value) < Tolerance);

            return Slot248Constants.JackpotEvents[index];
        }

        /// <summary>
        /// The value is truncated to whole spins. If free spins are active, the count display is
        /// updated; for example, Count 3 and amount 5 send UpdateCount(4, 8, 0).
        /// </summary>
        private int HandleFreeSpinsWin(WheelPrize prize)
        {
            int amount = (int) prize.Value;

            if (IsFreeSpinsActive())
            {
                var newFsCount = CurrentResponse.FreeSpins.Count + amount;
                var message = new UpdateCount(CurrentResponse.FreeSpins.Count + 1, newFsCount, 0);
                _eventAggregator.SendMessage(message);
            }

            return amount;
        }

        /// <summary>
        /// Fills every reel position with icon 13. Each reel whose view symbols all equal 12 is
        /// then restored as already transformed: static transform, cover on, and added to
        /// _allSocks.
        /// </summary>
        private void OnRespinsRecovery(SpinResponse spinResponse)
        {
            MachineEnvironment.Footer.ToBusyStop();

            _reelsSetter.Set(MachineEnvironment.ReelEngine,
                (int r, int c) => 13);

            for (int i = 0; i < spinResponse.ViewReels.Count; i++)
            {
                if (spinResponse.ViewReels[i].TrueForAll(x => x == 12))
                {
                    _talls[i].PostStateMachineEvent("transform_static");
                    _covers[i].PostStateMachineEvent("on");
                    _allSocks.Add(i);
                }
            }

            SwitchSceneToRespins("off");
        }

        /// <summary>
        /// Sets drawable index 13 on the force-stopped entities at rows -3 to -1 of reels 0 to 4,
        /// skipping positions with no entity.
        /// </summary>
        private void CorrectIconId()
        {
            var drawableIndex = _reelEngine.Value.EntitiesEngine.GetComponentIndex(ComponentNames.DrawableIndex);

            for (int reel = 0; reel < 5; reel++)
            {
                for (int line = -3; line < 0; line++)
                {
                    _reelEngine.Value.GetForceStopedEntity(reel, line)
                        ?.Set(drawableIndex, 13);
                }
            }
        }

        /// <summary>
        /// Shared by the live switch ("hide") and recovery ("off"), which differ only in the
        /// jackpot panel event.
        /// </summary>
        private void SwitchSceneToRespins(string jackpotPanelEvent)
        {
            CorrectIconId();
            MachineEnvironment.IconEnumerator.SetSpinedReels(
                MachineEnvironment.GameConfig.ReSpinConfig.SpinedReels.Select(x => new List<int>(x)).ToList());
            _jackpot.PostStateMachineEvent(jackpotPanelEvent);
            _reelBg.PostStateMachineEvent("rs");
        }

        /// <summary>
        /// Reels listed in _socks get drawable 0 and all others get 13, for every line. This relies
        /// on _socks having been set by a SocksOnReels message before this Run.
        /// </summary>
        private void ReplaceIconsOnReels()
        {
            var drawableIndex = MachineEnvironment.ReelEngine.EntitiesEngine.GetComponentIndex(ComponentNames.DrawableIndex);

            for (int reel = 0; reel < MachineEnvironment.SlotParams.ReelCount; reel++)
            {
                int iconId = _socks.Contains(reel)
                    ? 0
                    : 13;

                for (int line = 0; line < MachineEnvironment.SlotParams.LineCount; line++)
                {
                    MachineEnvironment.ReelEngine.GetForceStopedEntity(reel, line)
                        .Set(drawableIndex, iconId);
                }
            }
        }

        /// <summary>
        /// The popup animation starts first, and after 300 ms the covers, scene switch and icon
        /// replacement happen while it plays; the popup is awaited last.
        /// </summary>
        private async Task SwitchToRespinAsync(CancellationToken token)
        {
            if (!IsFreeSpinsActive())
            {
                _eventAggregator.SendMessage(new SlotEvents.Win(0L, 0));
            }

            ((MultiEngineMachineEnvironment)MachineEnvironment).MultiResponseHolder.SubWinLines[0].Clear();
            await RollOutSocksAsync(token);
            var popup = _respinPopup.PostStateMachineEventAsync("anim", token);
            await GameTimer.Wait(300, null, token);
            ShowCover();
            SwitchSceneToRespins("hide");
            ReplaceIconsOnReels();
            await popup.WithCancellation(token);
        }

        /// <summary>
        /// The returned task is the event's own task, limited by ct.
        /// </summary>
        protected Task ShowRespinsEndPopupAsync(long coins, int fs, CancellationToken ct)
        {
            var @event = new Slot248Events.RespinsEndEvent(coins, fs);
            _eventAggregator.SendMessage(@event);

            return @event.Task.WithCancellation(ct);
        }

        /// <summary>
        /// Covers only the reels collected so far, while HideCovers resets every reel.
        /// </summary>
        protected void ShowCover()
        {
            _allSocks.ForEach(x => _covers[x].PostStateMachineEvent("on"));
        }

        protected void HideCovers()
        {
            _covers.ForEach(x => x.Value.PostStateMachineEvent("default"));
        }

        /// <summary>
        /// The result depends on CurrentResponse and PreviousResponse, so it can change from spin
        /// to spin.
        /// </summary>
        protected bool IsFreeSpinsActive()
        {
            return _freeSpinsDetector.IsActive(CurrentResponse.ViewReels, CurrentResponse, PreviousResponse);
        }
    }
}
