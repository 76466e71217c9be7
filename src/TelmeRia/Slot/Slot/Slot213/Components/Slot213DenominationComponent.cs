/*
 * Splits the bet range into numbered tiers, one per denomination from the start-game response. It
 * keeps the upgrade button and the jackpot panel in step with the tier that the current bet falls
 * into. Initialize builds the tiers, finds the jackpot nodes and sends the first
 * ChangeDenominationEvent. Each bet change recomputes the tier and the lock state. Pressing the
 * upgrade button sends a BetChangeRequest with no action, and a confirmed reply raises the bet to
 * the next tier's minimum. Auto-spin, acceleration, stop and popup events only switch whether the
 * button accepts touches.
 */
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Shared.Managers;
using TelmeRia.Shared.Slot.Events;
using TelmeRia.Slot.Components;
using TelmeRia.Slot.Events.AutoSpinEvents;
using TelmeRia.Slot.Events.BetEvents;
using TelmeRia.Slot.Events.FooterEvents;
using TelmeRia.Slot.Events.ReelsEvents;
using TelmeRia.Slot.Slot.Slot213.Events;
using TelmeRia.Slot.Slot.Slot213.Models;
using Monosyne.Components;
using Monosyne.Ext;
using Monosyne.Scene.V3;
using Monosyne.Scene.V3.Widgets;
using ReelsEngine.V2ToV3Migration;
using Slots.Common;
using AutoSpinEvents = TelmeRia.Slot.Events.AutoSpinEvents;

namespace TelmeRia.Slot.Slot.Slot213.Components
{
    internal class Slot213DenominationComponent : ListenerSlotComponent, IListener<BetChanged>, IListener<AutoSpinEvents.End>, IListener<AutoSpinEvents.Start>,
        IListener<Accelerate>, IListener<Stop>, IListener<SlotEvents.PopupIsOpened>, IListener<SlotEvents.PopupIsClosed>, IListener<BetChangeResponseEvent>
    {
        private GameFeatureManager _betManager;
        private AbstractNode _jackpotPanel;
        private AbstractNode _jackpotButton;
        private ButtonNode _upgradeBetButton;
        private bool _isAutoSpins;
        private bool _isButtonActive;
        private readonly Slot213DenominationModel _denominationModel;

        public Slot213DenominationComponent()
        {
            _denominationModel = new Slot213DenominationModel();
        }

        public override void Initialize()
        {
            base.Initialize();
            _betManager = MachineEnvironment.BetManager;
            
            var betDenominations = StartGameResponse.GetDenominationFeature();
            // Each denomination except the last becomes a tier that ends one below the start of
            // the next tier, so there must be at least one denomination. With bet values 10, 50
            // and 200, the tiers are 10–49 (state 1), 50–199 (state 2) and 200 up to the top
            // (state 3).
            var countIterations = betDenominations.Count - 1;

            for (var i = 0; i < countIterations; i++)
            {
                var minValue = _betManager.GetBetValue(betDenominations[i]);
                var maxValue = _betManager.GetBetValue(betDenominations[i + 1]) - 1;
                var stateId = i + 1;

                var betModel = new Slot213BetDenominationModel()
                {
                    MinValue = minValue,
                    MaxValue = maxValue,
                    State = stateId,
                    Id = betDenominations[i]
                };
                _denominationModel.AddBet(betModel);
            }

            // The top tier ends at the maximum feature value divided by the line count.
            var lastBetModel = new Slot213BetDenominationModel
            {
                MinValue = _betManager.GetBetValue(betDenominations[countIterations]),
                MaxValue = _betManager.MaxFeatureValue / _betManager.LinesCount,
                State = countIterations + 1,
                Id = betDenominations[countIterations]
            };
            _denominationModel.AddBet(lastBetModel);

            _jackpotPanel = MachineEnvironment.SlotScene.FindById<AbstractNode>(SlotNodeNames.Jackpot);
            _jackpotButton = MachineEnvironment.SlotScene.FindById<AbstractNode>(SlotNodeNames.JackpotButton);
            _upgradeBetButton = MachineEnvironment.SlotScene.FindById<ButtonNode>(SlotNodeNames.UpgradeButton);
            // The lock state is set after the first denomination event is sent, from the bet in
            // effect at start-up.
            _upgradeBetButton.Clicked += UpgradeButtonClicked;
            UpdateDenomination();
            var isMaxJackpot = IsMaxJackpot(_betManager.FeatureValue);
            SetUpgradeButtonActiveState(isMaxJackpot);
        }

        public override void Subscribe()
        {
            base.Subscribe();
            GameStateMachine.InitGame.ParamedEntered += OnRestoreGame;
        }

        public override void Unsubscribe()
        {
            if (GameStateMachine != null)
            {
                GameStateMachine.InitGame.ParamedEntered -= OnRestoreGame;
            }

            base.Unsubscribe();
        }

        private void UpgradeButtonClicked()
        {
            // Upgrades are ignored while re-spins or free spins remain.
            if (CurrentResponse.ReSpinCount > 0 || CurrentResponse.FreeSpins.Count > 0)
                return;

            // The lock state is refreshed even when the click does nothing else, and a bet already
            // in the top tier sends no request.
            var isMaxJackpot = IsMaxJackpot(_betManager.FeatureValue);
            SetUpgradeButtonActiveState(isMaxJackpot);
            if (isMaxJackpot)
                return;

            MachineEnvironment.EventAggregator.SendMessageAsync(new BetChangeRequest(null));
        }

        public void UpdateDenomination()
        {
            var currentDenomination = GetCurrentDenomination();
            MachineEnvironment.EventAggregator.SendMessage(new ChangeDenominationEvent(currentDenomination));
        }

        private int GetCurrentDenomination()
        {
            var currentBetValue = _betManager.FeatureValue;

            // The tier that contains the bet is also marked as current in the model, and its
            // State, numbered from 1, is returned.
            _denominationModel.TryGetBetDenominationModel(currentBetValue, out var currentModel);

            _denominationModel.SetCurrentDenominationByValue(currentBetValue);
            
            return currentModel.State;
        }

        private void SetUpgradeButtonActiveState(bool isButtonEnabled)
        {
            // True means the locked look; when that look is already applied, the node events are
            // not posted again.
            if (_isButtonActive == true && isButtonEnabled == true)
                return;

            var nodeState = "default";
            var panelState = "default";

            // During auto-spins the unlocked look is used even for a top-tier bet, and the button
            // stays touchable.
            if (isButtonEnabled && !_isAutoSpins)
            {
                nodeState = "locked";
                panelState = "unlock";
                _isButtonActive = true;
                EnableUpgradeButton(false);
            }
            else
            {
                nodeState = "unlock";
                panelState = "default";
                _isButtonActive = false;
                EnableUpgradeButton(true);
            }

            _jackpotPanel.PostStateMachineEvent(panelState);
            _jackpotButton.PostStateMachineEvent(nodeState);
        }

        private void EnableUpgradeButton(bool isEnable)
        {
            _upgradeBetButton.SetIsTouchable(isEnable);
        }

        private void OnRestoreGame(SpinResponse current, SpinResponse previous)
        {
            // The handler detaches itself at once, so only the first InitGame entry is handled.
            GameStateMachine.InitGame.ParamedEntered -= OnRestoreGame;
            // Without a top tier there is nothing to compare against, so the button keeps its
            // current state.
            if (_denominationModel.MaxBetDenominationModel == null)
            {
                return;
            }

            var currentBetValue = _betManager.FeatureValue;

            var isMaxJackpot = IsMaxJackpot(currentBetValue);

            SetUpgradeButtonActiveState(isMaxJackpot);
        }

        private bool IsMaxJackpot(double currentBetValue)
        {
            var isFound = _denominationModel.TryGetBetDenominationModel(currentBetValue, out var betModel);

            // Returns true for a bet outside every tier or inside the top tier, because every
            // lower tier ends below the top tier's start. With tiers 10–49, 50–199 and 200–max, a
            // bet of 120 gives 200 < 199, which is false. A bet of 250 gives 200 < max, which is
            // true.
            return !isFound || _denominationModel.MaxBetDenominationModel.MinValue < betModel.MaxValue;
        }


        public void Handle(BetChangeResponseEvent message)
        {
            // The handler acts only when both the user change and the upgrade-button press are
            // flagged; any other bet change is left alone.
            if (message.UserChangedBet == false || message.IsUpgradeButtonPressed == false)
                return;
            
            if (!_denominationModel.TryIncrease())
                return;

            // The bet moves to the minimum of the new current tier, and that minimum is looked up
            // again by value to get its model.
            var minValue = _denominationModel.Current.MinValue;
            if (!_denominationModel.TryGetBetDenominationModel(minValue, out var model))
                return;

            // The minimum is truncated to an integer before it becomes the bet. The BetChanged
            // sent next lets Handle(BetChanged) refresh the lock state and the denomination.
            _betManager.SetFeatureValue((int)model.MinValue);

            MachineEnvironment.EventAggregator.SendMessageAsync(new BetChanged(_betManager.FeatureValue, _betManager.TotalFeatureValue, false));
        }

        public void Handle(BetChanged message)
        {
            // The message's own values are not used; the bet manager is read directly.
            var currentBetValue = _betManager.FeatureValue;
            var isMaxJackpot = IsMaxJackpot(currentBetValue);

            SetUpgradeButtonActiveState(isMaxJackpot);
            UpdateDenomination();
        }

        public void Handle(AutoSpinEvents.End message)
        {
            // Ending auto-spins makes the button touchable again without re-evaluating the lock
            // state.
            _isAutoSpins = false;
            EnableUpgradeButton(true);
        }

        public void Handle(Accelerate message)
        {
            EnableUpgradeButton(false);
        }

        public void Handle(SlotEvents.PopupIsOpened message)
        {
            EnableUpgradeButton(false);
        }

        public void Handle(SlotEvents.PopupIsClosed message)
        {
            EnableUpgradeButton(true);
        }

        public void Handle(Stop message)
        {
            EnableUpgradeButton(true);
        }

        public void Handle(AutoSpinEvents.Start message)
        {
            // Marking auto-spins stops SetUpgradeButtonActiveState from applying the locked look
            // until they end.
            _isAutoSpins = true;
            EnableUpgradeButton(false);
        }
    }
}
