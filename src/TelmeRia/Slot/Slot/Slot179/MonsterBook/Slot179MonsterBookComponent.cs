/*
 * Connects the slot scene's book button and gem counter to the monster-book popup. It locks the
 * book button while a bonus runs and unlocks it on BonusCanceled. A bonus is signalled either by
 * the OnBonus event or, when Run is called, by a stop response flagged as bonus. When a
 * progressive bonus finishes, the popup opens with that game's start response, unless a cancel
 * came after the last OnBonus. Clicking the button opens the same popup with no start response.
 */
using System.Threading.Tasks;
using TelmeRia.Core;
using TelmeRia.Slot.Components;
using TelmeRia.Slot.SlotCommon.Slot179;
using TelmeRia.Slot.SlotMarket;
using TelmeRia.Slot.SlotMarket.Stage.Events;
using TelmeRia.Shared.Slot.Events;
using Monosyne.Ext;
using Slots.Common;
using Slots.Common.Utils;

namespace TelmeRia.Slot.Slot.Slot179.MonsterBook
{
    internal class Slot179MonsterBookComponent : BaseSlotMarketComponent, IListener<SlotEvents.OnBonus>, IListener<SlotEvents.BonusCanceled>, IListener<SlotEvents.ProgressiveBonusFinished>, IRunnerComponent
    {
        private readonly Slot179Config _config;
        /// <summary>
        /// Set by BonusCanceled and cleared by OnBonus; read when a progressive bonus finishes to
        /// decide whether the book opens.
        /// </summary>
        private bool _isBonusCanceled;

        public Slot179MonsterBookComponent(ISlotMarketRequestHelper requestHelper, Slot179Config config) : base(requestHelper)
        {
            _config = config;
        }

        public override void Subscribe()
        {
            base.Subscribe();

            GameStateMachine.Stop.Entering += OnStopEntering;
        }

        public override void Unsubscribe()
        {
            // Guards against GameStateMachine being null, so Unsubscribe can run even when the
            // state machine is not available.
            if (GameStateMachine != null)
            {
                GameStateMachine.Stop.Entering -= OnStopEntering;
            }

            base.Unsubscribe();
        }

        public void Run(Awaiter<bool> awaiter)
        {
            // Covers a stop whose response is already a bonus when the runner starts, so the
            // button is locked even without an OnBonus event.
            if (GameStateMachine.Stop.CurrentResponse.IsBonus)
            {
                LockBookButton();
            }
        }

        public void Handle(SlotEvents.OnBonus message)
        {
            LockBookButton();
            _isBonusCanceled = false;
        }

        public void Handle(SlotEvents.BonusCanceled message)
        {
            UnlockBookButton();
            _isBonusCanceled = true;
        }

        public void Handle(SlotEvents.ProgressiveBonusFinished message)
        {
            if (!_isBonusCanceled)
            {
                ShowMonsterBookPopup(message.StartGame);
            }
        }

        /// <summary>
        /// Left empty: a bet change has no effect on this book.
        /// </summary>
        protected override void SetBet(int betId)
        {
        }

        public override void SetUIElements()
        {
            MarketButton = MachineEnvironment.SlotScene.FindById<Monosyne.Scene.V3.Widgets.ButtonNode>("btn_book");

            MarketButton.Clicked += () => { ShowMonsterBookPopup(null); };

            Tutorial = MachineEnvironment.SlotScene.FindById<Monosyne.Scene.V3.ControlNode>("tutorial_arrow");

            GemsText = MachineEnvironment.SlotScene.FindById<Monosyne.Scene.V3.AbstractTextRendererNode>("gems_count");
        }

        protected override async Task<BaseSlotMarketPopup> CreateMonsterBookPopup(Core.ReelNetAPI.StartGameResponse startGame)
        {
            var popup =
                await MachineEnvironment.SlotUiControlFactory
                    .CreateAndInitializeAsync<Slot179MonsterBookPopup>(MachineEnvironment.CancellationTokenSource.Token);
            // The popup receives the current gem count, so it can check feed prices before its
            // first request.
            popup.Init(startGame, MachineEnvironment, RequestHelper, _config, GemsCount);
            return popup;
        }

        protected override void UpdateBookButton()
        {
            // The "up2" state marks that the gems are enough to buy a card; otherwise the plain
            // "up" state is shown.
            MarketButton.PostStateMachineEvent(RequestHelper.IsEnoughGemsToBuyCard(GemsCount) ? "up2" : "up");
        }

        protected override void UpdateGemsCount()
        {
            // Large counts are shortened with a precision of 3 and 2 decimals, so the counter text
            // stays compact.
            GemsText.TextRenderer.Text = GemsCount.ToShortenedString(precision: 3, decimals: 2);
        }
    }
}
