using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using TelmeRia.Core;
using TelmeRia.Core.BaseGame.GameStateMachine.States;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Shared;
using TelmeRia.Shared.Slot.Components.PopupsComponents.InnerJackpot;
using TelmeRia.Shared.Slot.EnvironmentComponents.Jackpot;
using TelmeRia.Shared.Slot.EnvironmentComponents.Jackpot.Helper;
using TelmeRia.Shared.Slot.EnvironmentComponents.Jackpot.Panel.Item;
using TelmeRia.Shared.Slot.Events;
using TelmeRia.Slot.Components.RandomFeature;
using TelmeRia.Slot.Slot.Slot205.Bugs;
using Monosyne.Components;
using GameTimer = Monosyne.GameTimer;
using Monosyne.Ext;
using ReelsEngine.V2ToV3Migration;
using Slots.Common.API.Model.Machine;

namespace TelmeRia.Slot.Slot.Slot205.Jackpot
{
    /// <summary>
    /// Jackpot panel component for 205 slot.
    /// </summary>
    internal class Slot205JackpotComponent : BaseJackpotComponent
    {
        private readonly Slot205Config _slotConfig;
        private readonly IRandomFeatureDetector<IMultiWheelFeatureItem> _detector;

        /// <inheritdoc />
        public Slot205JackpotComponent(IBaseJackpotHelper helper, 
                                       IRandomFeatureDetector<IMultiWheelFeatureItem> detector,
                                       Slot205Config slotConfig) : base(helper)
        {
            _detector = detector;
            _slotConfig = slotConfig;
        }

        public override void Subscribe()
        {
            base.Subscribe();
            GameStateMachine.InitGame.ParamedEntered += InitGameOnParamedEntered;
            GameStateMachine.MakeRequest.ParamedEntered += MakeRequestOnParamedEntered;
        }

        public override void Unsubscribe()
        {
            if (GameStateMachine != null)
            {
                GameStateMachine.MakeRequest.ParamedEntered -= MakeRequestOnParamedEntered;
                GameStateMachine.InitGame.ParamedEntered -= InitGameOnParamedEntered;
            }
            base.Unsubscribe();
        }

        private void InitGameOnParamedEntered(SpinResponse current, SpinResponse previous)
        {
            // The delay before the popup comes from config and is set here on init, before Run can
            // use it.
            JackpotIconsWinAnimationTime = _slotConfig.DelayBeforeShowPopup;
            ParseProgressiveStates(current, true);
            UpdateJackpots(false);

            // A game restored in the middle of free spins or respins enters free-spins mode
            // straight away.
            if (current.FreeSpins.Count > 0 || current.ReSpinCount > 0)
                OnFreeSpinsStart();

            StartJackpotPanelAnimations(false);
        }

        private void MakeRequestOnParamedEntered(SpinResponse current, SpinResponse previous)
        {
            ParseProgressiveStates(current, false);
            UpdateJackpots(true);
            StartJackpotPanelAnimations(false);
        }

        /// <summary>
        /// Determines whether the jackpot will be available on the free spins.
        /// </summary>
        protected override bool IsJackpotActive(int freeSpinModeId)
        {
            return true;
        }

        public override async void Run(Awaiter<bool> awaiter)
        {
            var jackpots = GetJackpotPrizes();
            // Returning before AddRef means the awaiter is never held when nothing was won.
            if (jackpots.IsNullOrEmpty())
                return;

            // Run is async void, so the caller learns of completion only through the matching
            // Release after every prize has been shown.
            awaiter.AddRef();
            // Prizes are awarded sequentially, each finishing before the next starts. Two
            // JackpotBugs features give two popups, even for the same value.
            foreach (var jackpotPrize in jackpots)
            {
                // The feature value is used as the index into the constant table to get the panel
                // item's state id.
                var jackpotId = Slot205Constants.JackpotIds[jackpotPrize];
                await InstantJackpotWinAsync(jackpotId);
            }

            awaiter.Release();
        }

        private async Task InstantJackpotWinAsync(int jackpotId)
        {
            StartJackpotPanelAnimations(true);

            // Single throws unless exactly one panel item has this state id.
            var winItem = JackpotItems.Single(x => x.StateId == jackpotId);
            // The current value is frozen as the win, truncated by the cast, so 1234.9 becomes
            // 1234.
            winItem.WinAmount = (long) winItem.CurValue;
            winItem.IsWin = true;

            MachineEnvironment.EventAggregator.SendMessage<SlotEvents.PopupIsOpened>();
            StopHighlightItems();
            HighlightItem(winItem);
            ShowDarkness(true);
            // Cancelling the machine token ends the wait or the popup early. The exception is
            // swallowed so the cleanup below still runs.
            try
            {
                await GameTimer.Wait(JackpotIconsWinAnimationTime, null, MachineEnvironment.CancellationTokenSource.Token);
                await ShowPopupAsync(winItem);
            }
            catch (OperationCanceledException)
            {
            }

            // The cleanup always runs after the try, so each PopupIsOpened above is followed by a
            // PopupIsClosed.
            StopHighlightItems();
            ShowDarkness(false);

            UpdateJackpots(false);
            StartJackpotPanelAnimations();
            MachineEnvironment.EventAggregator.SendMessage<SlotEvents.PopupIsClosed>();
        }

        /// <summary>
        /// Ignores doNotCount. Each call simply writes every item's current value as
        /// comma-separated text.
        /// </summary>
        protected override void StartJackpotPanelAnimations(bool doNotCount = false)
        {
            foreach (var item in JackpotItems)
            {
                item.TextComponent.GetFormattedTextLine().Text = item.CurValue.ToCommaSeparatedString();
            }
        }

        protected override IList<JackpotEntity> GetJackpotEntities(List<List<int>> viewReels, 
                                                                   int jackpotId)
        {
            // No reel entities are tied to any jackpot, and the start/stop animation hooks below
            // are likewise empty.
            return new List<JackpotEntity>();
        }

        protected override void StartAnimation(IList<JackpotEntity> entities, 
                                               string animation)
        {
        }

        protected override void StopAnimation(IList<JackpotEntity> entities, 
                                              string animation)
        {
        }

        /// <summary>
        /// Left empty, so the panel's visibility does not change with the free-spins mode.
        /// </summary>
        protected override void SwitchPanelVisibility(int freeSpinsModeId)
        {
        }

        protected override async Task ShowPopupAsync(JackpotPanelItem item)
        {
            // Returns before creating a popup if cancellation was already requested.
            if (MachineEnvironment.CancellationTokenSource.IsCancellationRequested)
                return;

            var popup = await MachineEnvironment.SlotUiControlFactory.CreateAndInitializeAsync<Slot205JackpotPopup>(
                MachineEnvironment.CancellationTokenSource.Token);
            // Shows the same truncated current value that was stored as WinAmount, together with
            // the item's state id.
            popup.SetCoinsAmount((long)item.CurValue);
            popup.SetJackpotState(item.StateId);
            await PopupController.ShowAsyncV3(popup);
        }

        private IList<int> GetJackpotPrizes()
        {
            // Collects the reels with free-nudge anticipation, for example [1, 3]. A feature on
            // those reels qualifies on any line.
            var nudgeReels = SpinResponseFeatureExtensions.GetReelAnticipationFeature(CurrentResponse)
                .Where(x => x.Type == AnticipationMode.FreeNudge)
                .Select(x => x.ReelId)
                .ToList();

            var triggers = _detector.DetectFeatures(CurrentResponse);
            return triggers.Where(x => x.Feature.FeatureType == RandomFeatureType.JackpotBugs &&
                                       (x.Line == 3 || nudgeReels.Contains(x.Reel)))
                .Select(x => x.Feature.FeatureValue)
                .ToList();
        }

        protected override double GetTotalBetValue()
        {
            // With a positive average bet during free spins, the total is average bet times lines,
            // for example 2.5 × 20 = 50. Otherwise it is the bet manager's total.
            return CurrentResponse != null && SpinResponseFeatureExtensions.GetAverageBet(CurrentResponse) > 0 && IsFreeSpins
                ? SpinResponseFeatureExtensions.GetAverageBet(CurrentResponse) * CurrentResponse.LinesCount
                : MachineEnvironment.BetManager.TotalFeatureValue;
        }
    }
}
