/*
 * Runs the in-game bonus one stacked item at a time. After a restore, items already played are
 * replayed first: StartAsync counts them into _itemsSkip, and each ProcessNextAsync call uses one
 * up. A new item instead fills a reel strip with fake prizes, waits for the start button, sends a
 * play request and rolls to the prize the server picked. ProcessSelection reads that prize from
 * the newest response and paints it onto the result item. Jackpot amounts come back through an
 * event-aggregator message.
 */
using TelmeRia.Core;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Minigame;
using TelmeRia.Shared;
using TelmeRia.Slot.Components.DrawOrder;
using TelmeRia.Slot.Components.InGameBonus;
using TelmeRia.Slot.Components.LockItLink.Rect;
using TelmeRia.Slot.Components.ReelsEffects;
using TelmeRia.Slot.Slot.Slot190.Events;
using TelmeRia.Slot.Slot.Slot190.InGameBonus;
using TelmeRia.Slot.SlotCommon;
using Monosyne;
using Monosyne.Actions;
using Monosyne.Actions.Interval;
using Monosyne.Ext;
using Monosyne.Ext.Utils;
using Monosyne.Scene.V3;
using Monosyne.Scene.V3.Widgets;
using ReelsEngine.V2ToV3Migration;
using Slots.Common;
using Slots.Common.Machines;
using Slots.Common.Network.ApiRequests;
using Slots.Common.Slot;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Slots.Common.API.Model.Machine;
using Slots.Common.Utils;
using TypeExtensions = Slots.Common.Utils.TypeExtensions;

namespace TelmeRia.Slot.Slot.Slot190
{
    /// <summary>
    /// Each call to ProcessNextAsync handles one stack item and returns that item's win.
    /// </summary>
    class Slot190InGameBonusProcessor : InGameBonusProcessor<BonusLevelResponse<Slot190BonusPrizeMessage>, IRectStackItemAnimationController, Slot190BonusResult>
    {
        /// <summary>
        /// One picked prize, as read from the response; JackpotId is only read when IsJackpot is
        /// set.
        /// </summary>
        public class SelectionResult
        {
            public bool IsJackpot { get; set; }
            public int JackpotId { get; set; }
            public long WinAmount { get; set; }
        }

        private const string ReelStripItemStatePattern = "result_{0}";
        private const string ReelHolderName = "reel_holder";
        private const string ReelStripName = "reelstrip";
        /// <summary>
        /// Index of the strip item that ProcessSelection paints with the real prize; both replayed
        /// and new items use it.
        /// </summary>
        private const int ResultReelstripItemIndex = 18;

        /// <summary>
        /// Milliseconds before the end of the bonus animation at which the win effect and strip
        /// animation start.
        /// </summary>
        private readonly int _overlayDuration;
        private readonly int _afterWinWaitDuration;

        private readonly OnceDisposableAwaiter _recoveryAwaiter;
        private readonly Slot190FakeReelSelector _reelsSelector;
        private readonly ActionLauncher _actionLauncher;
        private readonly IReelsEffect _winEffect;

        /// <summary>
        /// Number of restored picks still waiting to be replayed; it is zero when the game was not
        /// restored.
        /// </summary>
        private int _itemsSkip;
        /// <summary>
        /// Completed by OnPlayClick: true once the play response is stored, false on cancellation,
        /// or with the request's exception.
        /// </summary>
        private TaskCompletionSource<bool> _buttonClickCts;

        public Slot190InGameBonusProcessor(
            ISlotRequestFacade requestFacade, 
            IGameService gameService, 
            IEventAggregator eventAggregator, 
            MinigameStartParams startParams, 
            CancellationToken token,
            Slot190FakeReelSelector reelsSelector,
            ActionLauncher actionLauncher,
            IReelsEffect winEffect,
            int effectsOverlay,
            int afterWinWaitDuration,
            OnceDisposableAwaiter recoveryAwaiter)
            : base(requestFacade, gameService, eventAggregator, startParams, token)
        {
            _reelsSelector = reelsSelector;
            _actionLauncher = actionLauncher;
            _winEffect = winEffect;
            _overlayDuration = effectsOverlay;
            _afterWinWaitDuration = afterWinWaitDuration;
            _recoveryAwaiter = recoveryAwaiter;
        }

        public override async Task StartAsync()
        {
            await base.StartAsync();

            if (!ResponseTokenSource.IsCancellationRequested && StartParams.IsRestored)
            {
                // Each icon already in the start response is one pick made before the restore.
                _itemsSkip = StartResponse.icons?.Count ?? 0;
            }
        }

        public override async Task<Slot190BonusResult> ProcessNextAsync(IRectStackItemAnimationController item)
        {
            // Raises the item for the length of each win animation and puts it back afterwards.
            var drawOrder = new DrawOrderController(item.BoundleRoot, 999);
            var reelHolder = item.BoundleRoot.FindById<AbstractNode>(ReelHolderName);
            var reelStrip = item.BoundleRoot.FindById<AbstractNode>(ReelStripName);
            var reelItems = reelStrip.FindAllByPattern<AbstractNode>("item_{0}");
            var button = reelHolder.FindById<ButtonNode>("btn_start");

            // Nothing is processed until the recovery awaiter releases.
            await _recoveryAwaiter.WaitAsync();

            long winAmount;
            if (_itemsSkip > 0)
            {
                // The count drops before ProcessSelection runs, so the icon index moves forward.
                // Example: with 3 restored icons, the calls read indexes 3-1-2=0, then 1, then 2.
                _itemsSkip = _itemsSkip - 1;
                winAmount = ProcessSelection(reelItems[ResultReelstripItemIndex]).WinAmount;
                var recoveryWinAction = CreateBonusAction(reelHolder, reelStrip.PostStateMachineEventAndWait("restore"));

                drawOrder.BringToFront();
                await _actionLauncher.StartActionAsync(recoveryWinAction);
                drawOrder.ReturnToBack();
                
                // A replayed item reports only its own win, with no total win and a normal win
                // type.
                return new Slot190BonusResult(winAmount, 0L, ExtraWinType.Normal);
            }
            
            await reelHolder.PostStateMachineEventAsync("start_bonus", CancelSource.Token);

            var bounds = item.Stack.Bounds;
            // Asks for 20 fake prize ids sized to the stack bounds. FillReelStrip fills only as
            // many items as both lists cover.
            var fakeReelsInfo = _reelsSelector.SelectFakeReels(bounds.Size(), 20);
            FillReelStrip(reelItems, fakeReelsInfo);

            // Subscribes to the button's next click only, so one press sends one play request.
            EventUtils.SubscribeFireOnceEvent(
                e => button.Clicked += e,
                e => button.Clicked -= e,
                OnPlayClick);

            _buttonClickCts = new TaskCompletionSource<bool>();

            await _buttonClickCts.Task;
            // OnPlayClick completes the source with false on cancellation; this line then turns
            // that into a thrown cancellation instead of going on.
            CancelSource.Token.ThrowIfCancellationRequested();

            // Overwrites the fake prize on the result item with the prize the server picked.
            var clickResult = ProcessSelection(reelItems[ResultReelstripItemIndex]);
            winAmount = GetWinAmount(clickResult);
            var showWinAction = CreateBonusAction(reelHolder, reelStrip.PostStateMachineEventAndWait("roll"));

            drawOrder.BringToFront();
            await _actionLauncher.StartActionAsync(showWinAction);
            drawOrder.ReturnToBack();

            if (clickResult.IsJackpot)
            {
                // For a jackpot, the amount from the jackpot handler replaces the prize-table
                // amount.
                winAmount = await GetJackpotWinAsync(clickResult);
            }
            await Monosyne.GameTimer.Wait(_afterWinWaitDuration, token: CancelSource.Token);
            
            // Totals come from the play response, with Normal passed for parsing the win type.
            return new Slot190BonusResult(winAmount, CurrentResponse.totalWin,
                CurrentResponse.winType.ParseValuedEnum(ExtraWinType.Normal));
        }

        protected virtual long GetWinAmount(SelectionResult selectionResult)
        {
            return selectionResult.WinAmount;
        }

        /// <summary>
        /// Completes only when some handler of the JackpotWin message completes the awaiter.
        /// </summary>
        protected virtual async Task<long> GetJackpotWinAsync(SelectionResult selectionResult)
        {
            var awaiter = new Awaiter<long>();
            
            EventAggregator.SendMessage(new Slot190Events.JackpotWin(selectionResult.JackpotId, awaiter));
            await awaiter.Task;

            return awaiter.Result;
        }

        /// <summary>
        /// async void because it is an event handler; cancellation completes the task source with
        /// false, and any other failure from the request is passed to it as an exception.
        /// </summary>
        private async void OnPlayClick()
        {
            try
            {
                // CurrentResponse is set before the task completes, so ProcessSelection after the
                // await reads this play's icons.
                CurrentResponse = await DoRequestAsync(0, BonusAction.Play);
                _buttonClickCts.SetResult(true);
                _buttonClickCts = null;
            }
            catch (OperationCanceledException)
            {
                _buttonClickCts?.SetResult(false);
            }
            catch (Exception ex)
            {
                _buttonClickCts?.TrySetException(ex);
            }
        }

        /// <summary>
        /// Runs the holder's "bonus" animation in full. After a delay, the win effect and the strip
        /// action run in parallel with it. Example: a 2000 ms bonus with a 500 ms overlay starts
        /// them at 1500 ms; an overlay longer than the animation clamps the delay to 0.
        /// </summary>
        private AbstractIntervalAction CreateBonusAction(AbstractNode obj, AbstractIntervalAction reelStripAction)
        {
            var bonusAction = obj.GetAnimation("bonus");
            var overlayDuration = Math.Max(bonusAction.DurationInMilliseconds - _overlayDuration, 0);

            var actions = new List<AbstractIntervalAction>
            {
                _winEffect.GetEffectAction(),
                reelStripAction
            };

            return new ParallelInterval(new AbstractIntervalAction[]
            {
                bonusAction,
                new SequenceInterval(new AbstractIntervalAction[]
                {
                    new EmptyIntervalAction(overlayDuration),
                    new ParallelInterval(actions)
                })
            });
        }

        private void FillReelStrip(IList<AbstractNode> items, IList<int> fakeReels)
        {
            // Before any play, only the start response exists.
            var finalResponse = CurrentResponse ?? StartResponse;

            for (var i = 0; i < Math.Min(items.Count, fakeReels.Count); i++)
            {
                var index = fakeReels[i];
                // First throws if no prize message has the selected id.
                var prizeMessage = finalResponse.bonusPrizeMessages.First(m => m.id == index);

                // The prize amount is looked up in bonusGamePrizes by the message id.
                SetItemState(items[i],  prizeMessage.type, (long)finalResponse.bonusGamePrizes[prizeMessage.id], prizeMessage.jackpotId);
            }
        }

        private void SetItemState(AbstractNode item, BonusPrizeType prizeType, long win, int jackpotId)
        {
            // Only the prize types handled below pick a state; any other type posts this initial
            // value.
            var state = string.Empty;
            switch (prizeType)
            {
                case BonusPrizeType.Prill:
                    // Prill prizes share state result_4 and show their amount as shortened text.
                    state = string.Format(ReelStripItemStatePattern, 4);

                    var bitmaptext = item.FindById<BitmapTextNode>("prill_result");
                    bitmaptext.TextRenderer.Text = win.ToShortenedString(rounding: TypeExtensions.RoundingMode.Round);
                    break;
                case BonusPrizeType.Jackpot:

                    // A jackpot prize's state is named after its jackpot id.
                    state = string.Format(ReelStripItemStatePattern, jackpotId);
                    break;
            }

            item.PostStateMachineEvent(state);
        }

        private SelectionResult ProcessSelection(AbstractNode item)
        {
            var selectionResult = new SelectionResult();
            var finalResponse = CurrentResponse ?? StartResponse;
            // The icon for this item is the id of the prize the server picked; replayed items take
            // their own icon in order, and a new item takes the last one.
            var selection = (int)finalResponse.icons.ElementAt(finalResponse.icons.Count - 1 - _itemsSkip);
            var selectedPrize = finalResponse.bonusPrizeMessages.First(i => i.id == selection);

            selectionResult.IsJackpot = selectedPrize.type == BonusPrizeType.Jackpot;
            selectionResult.WinAmount = (long)finalResponse.bonusGamePrizes[selectedPrize.id];
            selectionResult.JackpotId = selectedPrize.jackpotId;
            
            SetItemState(item, selectedPrize.type, selectionResult.WinAmount, selectionResult.JackpotId);
         
            return selectionResult;
        }

        public override Task EndAsync()
        {
            // Runs any big or mega win handling for the last play response.
            return CurrentResponse.ProcessBigMegaWinAsync(EventAggregator);
        }
    }
}
