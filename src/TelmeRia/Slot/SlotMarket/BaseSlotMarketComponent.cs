using System;
using System.Threading.Tasks;
using Monosyne.Ext;
using Monosyne.Scene.V3;
using Monosyne.Scene.V3.Widgets;
using Slots.Common;
using Slots.Common.API.Model.Machine;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Shared.Slot.Events;
using TelmeRia.Slot.Components;
using TelmeRia.Slot.Components.PopupsComponents;
using TelmeRia.Slot.Events.BetEvents;
using TelmeRia.Slot.Events.ReelsEvents;
using TelmeRia.Slot.SlotCommon.Slot163;
using StartGameResponse = TelmeRia.Core.ReelNetAPI.StartGameResponse;

namespace TelmeRia.Slot.SlotMarket
{
    /// <summary>
    /// A machine's market button and gems counter on the slot scene, and its market popup. The button is locked
    /// while the reels spin and while the popup is open; it is unlocked when the reels stop (for the machines that
    /// hook OnStopEntering to their stop state) and when a popup has closed. The gems counter follows the spin's
    /// "ADDITIONAL_ITEMS" as the reels slow down and every GemsCountChanged. A market popup is made by the machine
    /// on the state the server gives (asked again unless the caller has it); once it has closed, a bonus game or
    /// free spins its collects won are started by starting the state machine again on the stop state's response.
    /// </summary>
    public abstract class BaseSlotMarketComponent : ListenerSlotComponent,
        IListener<Accelerate>,
        IListener<Decelerate>,
        IListener<SlotEvents.PopupIsClosed>,
        IListener<Slot163Events.GemsCountChanged>
    {
        private const string DisabledState = "dis";
        private const string EnabledState = "up";

        private SlotPopupController _popupController;
        private bool _isMarketShown;

        protected BaseSlotMarketComponent(ISlotMarketRequestHelper requestHelper)
        {
            RequestHelper = requestHelper;
        }

        protected ISlotMarketRequestHelper RequestHelper { get; }

        protected ButtonNode MarketButton { get; set; }

        /// <summary>
        /// The arrow that points at the market button while the gems buy an item.
        /// </summary>
        protected ControlNode Tutorial { get; set; }

        protected AbstractTextRendererNode GemsText { get; set; }

        protected int GemsCount { get; private set; }

        public override void Initialize()
        {
            base.Initialize();
            _popupController = new SlotPopupController(MachineEnvironment.EventAggregator);
            SetUIElements();
            SetGemsCount(StartGameResponse.GetAdditionalItemsFeature());
        }

        /// <summary>
        /// Finds the market button (and hooks its click to the popup), the tutorial arrow and the gems text.
        /// </summary>
        public abstract void SetUIElements();

        protected abstract Task<BaseSlotMarketPopup> CreateMonsterBookPopup(StartGameResponse startGame);

        public void Handle(Accelerate message)
        {
            LockBookButton();
        }

        public virtual void Handle(Decelerate message)
        {
            SetGemsCount(CurrentResponse.GetAdditionalItemsFeature());
        }

        public virtual void Handle(SlotEvents.PopupIsClosed message)
        {
            UnlockBookButton();
        }

        public void Handle(Slot163Events.GemsCountChanged message)
        {
            SetGemsCount(message.Count);
        }

        protected void OnStopEntering()
        {
            UnlockBookButton();
        }

        protected virtual void SetGemsCount(int count)
        {
            GemsCount = count;
            UpdateGemsCount();
            Tutorial.Hidden = !RequestHelper.IsEnoughGemsToBuyCard(GemsCount);
            if (!MarketButton.Disabled)
            {
                UpdateBookButton();
            }
        }

        /// <summary>
        /// Sets the bet to the given bet id and tells the machine, as the chest components of 163 and 179 do.
        /// </summary>
        protected virtual void SetBet(int betId)
        {
            MachineEnvironment.BetManager.SetFeatureId(betId);
            MachineEnvironment.EventAggregator.SendMessage(new BetChanged(MachineEnvironment.BetManager.FeatureValue, MachineEnvironment.BetManager.TotalFeatureValue, false));
        }

        protected virtual void UpdateGemsCount()
        {
            GemsText.TextRenderer.Text = GemsCount.ToCommaSeparatedString();
        }

        protected virtual void UpdateBookButton()
        {
            MarketButton.PostStateMachineEvent(EnabledState);
        }

        protected virtual string GetDisabledState()
        {
            return DisabledState;
        }

        protected void LockBookButton()
        {
            MarketButton.Disabled = true;
            MarketButton.PostStateMachineEvent(GetDisabledState());
        }

        /// <summary>
        /// Does nothing while the market popup is open: the popup unlocks the button once it has closed.
        /// </summary>
        protected void UnlockBookButton()
        {
            if (_isMarketShown)
            {
                return;
            }

            MarketButton.Disabled = false;
            UpdateBookButton();
        }

        /// <summary>
        /// Opens the market popup on the given state, or on the one the server gives now; a second call while the
        /// popup is open does nothing.
        /// </summary>
        protected async void ShowMonsterBookPopup(StartGameResponse startGame = null)
        {
            if (_isMarketShown)
            {
                return;
            }

            LockBookButton();
            _isMarketShown = true;
            try
            {
                startGame ??= await RequestHelper.GetStartGameResponseAsync();
                if (startGame == null)
                {
                    return;
                }

                var popup = await CreateMonsterBookPopup(startGame);
                await _popupController.ShowAsyncV3(popup);

                if (popup.IsBonusWin && TryToStartBonusGame(popup.LastCollectResponse)
                    || popup.IsFreeSpinsWin && TryToStartFreeSpins(popup.LastCollectResponse))
                {
                    GameStateMachine.DoStart(GameStateMachine.Stop.CurrentResponse);
                }
            }
            catch (OperationCanceledException)
            {
                // The machine is closing.
            }
            finally
            {
                _isMarketShown = false;
                UnlockBookButton();
            }
        }

        /// <summary>
        /// Makes the stop state's response a bonus one when the collect won a bonus game, so that starting the state
        /// machine again on it enters the bonus.
        /// </summary>
        protected bool TryToStartBonusGame(CollectResponse response)
        {
            if (response == null || !response.bonusWin)
            {
                return false;
            }

            CurrentResponse.IsBonus = true;
            CurrentResponse.BonusNumber = response.bonusGameId;
            return true;
        }

        private bool TryToStartFreeSpins(CollectResponse response)
        {
            if (response == null || !response.freeSpinsWin)
            {
                return false;
            }

            CurrentResponse.CurrentFreeSpins = response.freeSpinsCount;
            CurrentResponse.TotalFreeSpins = response.freeSpinsCount;
            return true;
        }
    }
}
