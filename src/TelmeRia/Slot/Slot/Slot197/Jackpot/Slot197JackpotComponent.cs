/*
 * Runs a jackpot panel whose wins come from wheel-feature prizes, not reel icons. The helper
 * reports no jackpot icons, and the entity and animation hooks are empty. State-entry handlers
 * re-read progressive states and rewrite the panel text. Wins arrive in two ways: live through the
 * awaiter's JackpotWon event, or in Run after the awaited game finishes, by scanning the response
 * for won non-mystery jackpot prizes. Each win highlights its item, darkens the screen, waits,
 * shows a popup, restores the panel and reports the amount.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using TelmeRia.Core;
using TelmeRia.Core.BaseGame.GameStateMachine.States;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Shared.Slot.EnvironmentComponents.Jackpot;
using TelmeRia.Shared.Slot.EnvironmentComponents.Jackpot.Helper;
using TelmeRia.Shared.Slot.EnvironmentComponents.Jackpot.Panel.Item;
using TelmeRia.Shared.Slot.Events;
using TelmeRia.Shared.Slot.Components.PopupsComponents.InnerJackpot;
using TelmeRia.Slot.Events.BonusEndEvents;
using TelmeRia.Slot.Slot.Slot197.Minigame;
using Monosyne;
using Monosyne.Content;
using Monosyne.Ext;
using ReelsEngine.V2ToV3Migration;
using Slots.Common;
using Slots.Common.API.Model.Machine;
using Slots.Common.Utils;

namespace TelmeRia.Slot.Slot.Slot197.Jackpot
{
    internal class Slot197JackpotComponent : BaseJackpotComponent
    {
        /// <summary>
        /// Source of live jackpot wins, and of the finish wait that Run awaits.
        /// </summary>
        private readonly IAutoPlayGameAwaiter _awaiter;
        /// <summary>
        /// Maps prize values to jackpot state ids.
        /// </summary>
        private readonly IPrizeStateHelper _prizeHelper;

        public Slot197JackpotComponent(IBaseJackpotHelper helper, IAutoPlayGameAwaiter awaiter, IPrizeStateHelper prizeHelper) : base(helper)
        {
            _awaiter = awaiter;
            _prizeHelper = prizeHelper;
        }

        public override void Subscribe()
        {
            base.Subscribe();
            GameStateMachine.InitGame.ParamedEntered += OnInitGameParamedEntered;
            GameStateMachine.MakeRequest.ParamedEntered += OnMakeRequestParamedEntered;
            _awaiter.JackpotWon += OnJackpotWonAsync;
        }

        public override void Unsubscribe()
        {
            // These guards let unsubscribing proceed when either dependency is null.
            if (_awaiter != null)
            {
                _awaiter.JackpotWon -= OnJackpotWonAsync;
            }
            if (GameStateMachine != null)
            {
                GameStateMachine.MakeRequest.ParamedEntered -= OnMakeRequestParamedEntered;
                GameStateMachine.InitGame.ParamedEntered -= OnInitGameParamedEntered;
            }
            base.Unsubscribe();
        }

        private void OnInitGameParamedEntered(SpinResponse current, SpinResponse previous)
        {
            // Set on game init. InstantJackpotWinAsync waits this long before showing the popup.
            JackpotIconsWinAnimationTime = 3000;
            ParseProgressiveStates(current, true);
            UpdateJackpots();
            // A game restored in the middle of free spins or respins enters the free-spin state at
            // once.
            if (current.FreeSpins.Count > 0 || current.ReSpinCount > 0)
            {
                OnFreeSpinsStart();
            }
            StartJackpotPanelAnimations();
        }

        private void OnMakeRequestParamedEntered(SpinResponse current, SpinResponse previous)
        {
            ParseProgressiveStates(current);
            UpdateJackpots(true);
            StartJackpotPanelAnimations();
        }

        protected override bool IsJackpotActive(int freeSpinModeId)
        {
            // Jackpots count as active in every free-spin mode.
            return true;
        }

        public override async void Run(Awaiter<bool> awaiter)
        {
            // Mystery jackpot prizes are handed out through JackpotWon while that game plays. Only
            // won non-mystery jackpot prizes reach this method, and they are shown after the game
            // ends.
            await _awaiter.WaitForGameFinishAsync();
            var prizes = GetJackpotPrizes();
            if (prizes.IsNullOrEmpty())
            {
                return;
            }
            // AddRef runs only when prizes exist, so with none the caller's awaiter is never held.
            // It is paired with the Release below.
            awaiter.AddRef();

            foreach (var prize in prizes)
            {
                // Prizes are shown one after another. Each popup is awaited before the next prize
                // starts.
                var jackpotId = _prizeHelper.GetJackpotIdByValue(prize.Value);
                await InstantJackpotWinAsync(jackpotId);
            }

            awaiter.Release();
        }

        private Task OnJackpotWonAsync(int jackpotId)
        {
            return InstantJackpotWinAsync(jackpotId);
        }

        private async Task InstantJackpotWinAsync(int jackpotId)
        {
            // The flag is ignored by this class's override, which only rewrites the panel text.
            StartJackpotPanelAnimations(true);

            // Single throws unless exactly one item has this state id.
            var winItem = JackpotItems.Single(x => x.StateId == jackpotId);
            // The cast truncates the current value, so 1234.9 becomes a win of 1234.
            winItem.WinAmount = (long)winItem.CurValue;
            winItem.IsWin = true;
            MachineEnvironment.EventAggregator.SendMessage<SlotEvents.PopupIsOpened>();
            StopHighlightItems();
            HighlightItem(winItem);
            ShowDarkness(true);

            // If cancelled, the wait or popup is cut short, but the cleanup below still runs. The
            // darkness is removed and the Win and PopupIsClosed messages are still sent.
            try
            {
                await global::Monosyne.GameTimer.Wait(JackpotIconsWinAnimationTime, null, MachineEnvironment.CancellationTokenSource.Token);
                await ShowPopupAsync(winItem);
            }
            catch (OperationCanceledException)
            {
            }

            StopHighlightItems();
            ShowDarkness(false);
            UpdateJackpots();
            StartJackpotPanelAnimations();
            MachineEnvironment.EventAggregator.SendMessage(new SlotEvents.Win(winItem.WinAmount));
            MachineEnvironment.EventAggregator.SendMessage<SlotEvents.PopupIsClosed>();
        }

        protected override void StartJackpotPanelAnimations(bool doNotCount = false)
        {
            foreach (var item in JackpotItems)
            {
                // Writes the shortened current value directly, with no counting animation.
                item.TextComponent.GetFormattedTextLine().Text = item.CurValue.ToShortenedStringEx();
            }
        }

        protected override IList<JackpotEntity> GetJackpotEntities(List<List<int>> viewReels, int jackpotId)
        {
            // No reel entities exist, so the start and stop animation hooks below have nothing to
            // act on.
            return new List<JackpotEntity>();
        }

        protected override void StartAnimation(IList<JackpotEntity> entities, string animation)
        {
        }

        protected override void StopAnimation(IList<JackpotEntity> entities, string animation)
        {
        }

        protected override void SwitchPanelVisibility(int freeSpinsModeId)
        {
        }

        protected override async Task ShowPopupAsync(JackpotPanelItem item)
        {
            // If cancellation is already requested, no popup is created and PrizePopupClosed is
            // not sent.
            if (MachineEnvironment.CancellationTokenSource.IsCancellationRequested)
            {
                return;
            }

            var popup = await MachineEnvironment.SlotUiControlFactory.CreateAndInitializeAsync<Slot197JackpotPopup>("slot/popups/jackpot/scene.object", MachineEnvironment.CancellationTokenSource.Token);
            popup.SetJackpotState(item.StateId);
            // Floor followed by the cast. For positive values this equals WinAmount.
            popup.SetWin((long)System.Math.Floor(item.CurValue));
            await PopupController.ShowAsyncV3(popup);

            MachineEnvironment.EventAggregator.SendMessage<Slot197Events.PrizePopupClosed>();
        }

        private IList<WheelPrize> GetJackpotPrizes()
        {
            // When no current response is set, falls back to the spin in the restart response.
            var response = CurrentResponse ?? MachineEnvironment.ResponseWrapper.REStartGameResponse.SpinResponse;
            return response
                .GetWheelFeature()
                .Where(x => x.Won && !x.Mystery && x.Type == PrizeType.Jackpot)
                .ToList();
        }
    }

    public class Slot197JackpotHelper : IBaseJackpotHelper
    {
        public virtual int JackpotsCount
        {
            // Three jackpots, with state ids starting at 0.
            get { return 3; }
        }

        public virtual int JackpotProgressiveStateStartId
        {
            get { return 0; }
        }

        public bool IsJackpotActive(int freeSpinsModeId)
        {
            return true;
        }

        /// <summary>
        /// Jackpot icons are never reported on any reel.
        /// </summary>
        public bool IsJackpotIconOnReel(List<List<int>> viewReels, int reelIndex)
        {
            return false;
        }

        public bool IsJackpotIconOnLastReel(List<List<int>> viewReels)
        {
            return false;
        }

        public bool IsJackpotIcon(int icon)
        {
            return false;
        }
    }
}
