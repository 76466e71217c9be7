/*
 * Controls the grand jackpot's lock display and the "btn_jp_tap" upgrade-bet button. Initialize
 * builds a DenominationModel from the denomination levels in the start-game response, pairing each
 * level with its bet value from the bet manager. The model's MaxBet is the jackpot threshold: on
 * restore and on bet changes, the current bet is compared with it and "unlock" or "lock" is posted
 * to the jackpot node. Clicking the button raises the bet to MaxBet and broadcasts BetChanged.
 * Auto-spin start and end, acceleration, reel stop and popup events only toggle the button's
 * Disabled flag, and _isAutoSpins keeps the jackpot locked while auto spins run.
 */
using TelmeRia.Core.BaseGame.GameStateMachine.States;
using TelmeRia.Shared.Managers;
using static TelmeRia.Shared.Slot.Events.SlotEvents;
using TelmeRia.Slot.Events.AutoSpinEvents;
using TelmeRia.Slot.Events.BetEvents;
using TelmeRia.Slot.Events.ReelsEvents;
using TelmeRia.Slot.Slot.Slot199.Models;
using Monosyne.Ext;
using Monosyne.Scene.V3;
using Monosyne.Scene.V3.Widgets;
using ReelsEngine.V2ToV3Migration;
using Slots.Common;
using TelmeRia.Core.ReelNetAPI;
using SpinResponse = TelmeRia.Core.ReelNetAPI.SpinResponse;
using TelmeRia.Slot.Components;
using TelmeRia.Core.ReelNetAPI;

namespace TelmeRia.Slot.Slot.Slot199.Components
{
    internal class Slot199DenominationComponent : ListenerSlotComponent, IListener<BetChanged>, IListener<End>,
        IListener<Start>, IListener<Accelerate>, IListener<Stop>, IListener<PopupIsOpened>,
        IListener<PopupIsClosed>
    {
        /// <summary>
        /// Filled once in Initialize and never changed afterwards; MaxBet can be null, and every
        /// reader then returns early or treats the jackpot as inactive.
        /// </summary>
        private DenominationModel DenominationModel { get; } = new DenominationModel();
        private GameFeatureManager _betManager;
        private ControlNode _jackpotGrand;
        private AbstractNode _jackpotGrandMinBet;
        private ButtonNode _upgradeBetButton;
        /// <summary>
        /// Set by the auto-spin Start event and cleared by End; while true, SetUpgradeButton always
        /// chooses "lock".
        /// </summary>
        private bool _isAutoSpins;
        /// <summary>
        /// True after "unlock" was last posted, so a repeated unlock request does not post the
        /// event again.
        /// </summary>
        private bool _isActiveButton;

        public override void Initialize()
        {
            base.Initialize();
            _betManager = MachineEnvironment.BetManager;
            // Levels come only from the start-game response, so the model reflects the bet levels
            // available when the game starts.
            foreach (var denominationLvl in MachineEnvironment.ResponseWrapper.REStartGameResponse.SpinResponse
                .GetDenominationFeature())
            {
                var denominationValue = _betManager.GetBetValue(denominationLvl);
                DenominationModel.AddBet(new BetModel {Id = denominationLvl, Value = denominationValue});
            }

            var sceneNode = MachineEnvironment.SlotScene;
            _jackpotGrand = sceneNode.FindById<ControlNode>("jackpot_grand");
            _jackpotGrandMinBet = sceneNode.FindById<AbstractNode>("jackpot_min_bet");
            _upgradeBetButton = sceneNode.FindById<ButtonNode>("btn_jp_tap");
            _upgradeBetButton.Clicked += UpgradeButtonClicked;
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

        public override void Deinitialize()
        {
            _upgradeBetButton.Clicked -= UpgradeButtonClicked;
            base.Deinitialize();
        }

        private void UpgradeButtonClicked()
        {
            // The button does nothing while any respins or free spins remain.
            if (CurrentResponse.ReSpinCount > 0 || CurrentResponse.FreeSpins.Count > 0)
            {
                return;
            }

            var maxBet = DenominationModel.MaxBet;
            if (maxBet == null)
            {
                return;
            }

            // The cast to int truncates any fractional part of the max bet value.
            _betManager.SetFeatureValue((int) maxBet.Value);
            // The message is sent without awaiting it, so the button state is updated directly
            // below rather than relying on this component's own BetChanged handler.
            MachineEnvironment.EventAggregator.SendMessageAsync(
                new BetChanged(_betManager.FeatureValue, _betManager.TotalFeatureValue));
            var isActive = IsJackpotActive(_betManager.FeatureValue);
            SetUpgradeButton(isActive);
        }

        private void SetUpgradeButton(bool isEnable)
        {
            // The non-short-circuit & gives the same result as && here; only a repeated unlock is
            // skipped, while "lock" is posted again on every call.
            if (_isActiveButton & isEnable)
            {
                return;
            }

            string state;
            // Even a qualifying bet locks the jackpot during auto spins.
            if (isEnable && !_isAutoSpins)
            {
                // In the unlocked state, the button is disabled because the bet already meets the
                // threshold.
                state = "unlock";
                _isActiveButton = true;
                DisableUpgradeButton(true);
            }
            else
            {
                state = "lock";
                _isActiveButton = false;
                DisableUpgradeButton(false);
            }

            _jackpotGrand.PostStateMachineEvent(state);
        }

        private void DisableUpgradeButton(bool value)
        {
            _upgradeBetButton.Disabled = value;
        }

        private void OnRestoreGame(SpinResponse current, SpinResponse previous)
        {
            GameStateMachine.InitGame.ParamedEntered -= OnRestoreGame;
            var maxBet = DenominationModel.MaxBet;
            if (maxBet == null)
            {
                return;
            }

            // The label shows the max bet multiplied by the line count; for example, 5 with 20
            // lines shows 100.
            var value = maxBet.Value * _betManager.LinesCount;

            _jackpotGrandMinBet.ChangeText(value);
            // Compares the feature value (the per-line bet set in UpgradeButtonClicked), not the
            // total bet.
            bool isActive = IsJackpotActive(_betManager.FeatureValue);
            SetUpgradeButton(isActive);
        }

        private bool IsJackpotActive(double totalBet)
        {
            var maxBet = DenominationModel.MaxBet;

            if (maxBet == null)
            {
                return false;
            }

            // The comparison is inclusive, so a bet equal to MaxBet activates the jackpot.
            return totalBet >= maxBet.Value;
        }

        public void Handle(BetChanged message)
        {
            // The message's Count is taken as the bet to compare against MaxBet.
            var isActive = IsJackpotActive(message.Count);
            SetUpgradeButton(isActive);
        }

        public void Handle(End message)
        {
            // Ending auto spins clears the flag and re-enables the button but does not post a
            // jackpot state; the next BetChanged does that.
            _isAutoSpins = false;
            DisableUpgradeButton(false);
        }

        public void Handle(Accelerate message)
        {
            DisableUpgradeButton(true);
        }

        public void Handle(PopupIsOpened message)
        {
            DisableUpgradeButton(true);
        }

        public void Handle(PopupIsClosed message)
        {
            DisableUpgradeButton(false);
        }

        public void Handle(Stop message)
        {
            DisableUpgradeButton(false);
        }

        public void Handle(Start message)
        {
            _isAutoSpins = true;
            DisableUpgradeButton(true);
        }
    }
}
