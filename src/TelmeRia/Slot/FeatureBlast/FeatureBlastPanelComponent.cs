/*
 * Drives the feature-blast panel. At initialization it reads the blast bet threshold from the
 * start-game response, builds and places the blast UI, and hooks its logo, button and
 * start-animation events. The first InitGame state entry either plays the start animation, or
 * settles the look at once when free spins are running. In the animated case, the animation's
 * completion settles the active or inactive look and may show the tooltip. Later bet changes and
 * footer enable changes update the look and decide whether clicks are accepted. Pressing the blast
 * button raises the bet to the threshold or opens the out-of-coins popup.
 */
using TelmeRia.Core;
using TelmeRia.Core.BaseGame.GameStateMachine.States;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Slot.Components;
using TelmeRia.Slot.Events.BetEvents;
using TelmeRia.Slot.Events.FeatureBlastEvents;
using TelmeRia.Slot.MultiEngine.ActivityDetectors.FreeSpins;
using Monosyne.Components;
using Monosyne.Scene.V3;
using ReelsEngine.V2ToV3Migration;
using Slots.Common;
using Slots.Common.SlotUi.FeatureBlast;
using System.Threading.Tasks;
using static TelmeRia.Shared.Slot.Events.SlotEvents;
using TelmeRia.Shared.Slot.EnvironmentComponents;

namespace TelmeRia.Slot.FeatureBlast
{
    internal class FeatureBlastPanelComponent : ListenerSlotComponent, IListener<BetChanged>
    {
        private const string FeatureBoostHolder = "featureBlastHolder";
        /// <summary>
        /// Used only to tell whether free spins are running on the first InitGame entry.
        /// </summary>
        private readonly FreeSpinsActivityEngineDetector _detector = new FreeSpinsActivityEngineDetector();
        /// <summary>
        /// Mirrors the footer's big-button enable state; while false, logo and blast button clicks
        /// are ignored.
        /// </summary>
        private bool _isBlastButtonEnable = true;
        /// <summary>
        /// Starts true, so a first StateSwitch with a high enough bet changes nothing, while one
        /// with a low bet flips it to false.
        /// </summary>
        private bool _isBlastActive = true;
        /// <summary>
        /// Set when a spin request starts while the start animation plays, so the tooltip is not
        /// shown when that animation ends.
        /// </summary>
        private bool _isLockTooltipOnStart;

        private long _betForBlastValue;
        private IFeatureBlastItem _featureBlast;
        private FeatureBlastTooltip _tooltip;
        private bool _isInitialized;

        private bool IsPlayerCoinsEnoughForBoost
        {
            // Compares coins with the threshold times the line count; for example, a threshold of
            // 50 on 20 lines needs at least 1000 coins.
            get { return MachineEnvironment.GameSession.CurrentCoins >= _betForBlastValue * MachineEnvironment.BetManager.LinesCount; }
        }

        private bool IsBetEnoughForBlast
        {
            get { return MachineEnvironment.BetManager.FeatureValue >= _betForBlastValue; }
        }

        public override void Initialize()
        {
            base.Initialize();

            // Runs before the UI is built, so a response without features throws before any UI or
            // handler is created.
            ProcessServerResponse();

            _featureBlast = GetFeatureBlast();
            _featureBlast.Load();

            _featureBlast.LogoClicked += OnLogoClickedAsync;
            _featureBlast.ButtonClicked += SetBet;
            _featureBlast.StartActionDone += FeatureBlastStartActionDone;
            _tooltip = new FeatureBlastTooltip(_featureBlast, MachineEnvironment);

            AddFeatureBlastToHolder();
        }

        protected virtual IFeatureBlastItem GetFeatureBlast()
        {
            return MachineEnvironment.UiFactory.CreateAndInitialize<FeatureBlastUiControl>();
        }

        public override void Deinitialize()
        {
            _featureBlast.LogoClicked -= OnLogoClickedAsync;
            _featureBlast.ButtonClicked -= SetBet;
            _tooltip.Deinitialize();
            base.Deinitialize();
        }

        private void ProcessServerResponse()
        {
            var featureValues = MachineEnvironment.ResponseWrapper.REStartGameResponse.SpinResponse.GetDenominationFeature();

            if (featureValues.Count <= 1)
                throw new System.InvalidOperationException("The server did not provide features configuration!");
            
            // Index 1 is the entry used, which is why a list with fewer than two entries throws.
            var featureId = featureValues[1];
            _betForBlastValue = MachineEnvironment.BetManager.GetBetValue(featureId);

            // The initial state is announced here, because the later StateSwitch(true) calls do
            // not send it.
            MachineEnvironment.EventAggregator.SendMessage(new StateChanged(IsBetEnoughForBlast));
        }

        public override void Subscribe()
        {
            base.Subscribe();

            GameStateMachine.InitGame.ParamedEntering += InitGameParamedEntering;
            MachineEnvironment.Footer.OnBigButtonsEnableChanged += BlastButtonEnable;
        }

        public override void Unsubscribe()
        {
            if (GameStateMachine != null)
            {
                GameStateMachine.InitGame.ParamedEntering -= InitGameParamedEntering;
                // The MakeRequest handler is removed too, because it stays attached when the start
                // animation never finished; removing a handler that is not attached does nothing.
                GameStateMachine.MakeRequest.ParamedEntering -= MakeRequestParamedEntering;
            }

            MachineEnvironment.Footer.OnBigButtonsEnableChanged -= BlastButtonEnable;

            base.Unsubscribe();
        }

        private void InitGameParamedEntering(SpinResponse current, SpinResponse previous)
        {
            // Only the first InitGame entry counts; later entries return at once.
            if (_isInitialized)
                return;

            if (IsActiveStartAnimation(current, previous))
            {
                GameStateMachine.MakeRequest.ParamedEntering += MakeRequestParamedEntering;
                _featureBlast.FeatureBlastContainer_Start();
            }
            else
            {
                // No start animation plays, so its completion handler is detached and the look is
                // settled directly.
                _featureBlast.StartActionDone -= FeatureBlastStartActionDone;
                StateSwitch(true);
            }

            _isInitialized = true;
        }

        private void MakeRequestParamedEntering(SpinResponse current, SpinResponse previous)
        {
            _isLockTooltipOnStart = true;
        }

        protected virtual bool IsActiveStartAnimation(SpinResponse current, SpinResponse previous)
        {
            // The start animation plays only when the detector reports that free spins are not
            // active.
            return !_detector.IsActive(current.ViewReels, current, previous);
        }

        private void FeatureBlastStartActionDone()
        {
            _featureBlast.StartActionDone -= FeatureBlastStartActionDone;
            StateSwitch(true);
            // ShowTooltip reads the lock before its first await, so it must run before the lock is
            // cleared below.
            ShowTooltip();
            GameStateMachine.MakeRequest.ParamedEntering -= MakeRequestParamedEntering;
            _isLockTooltipOnStart = false;
        }

        private async void ShowTooltip()
        {
            if (_isLockTooltipOnStart) return;

            await _tooltip.ShowAsync();
        }

        private async void OnLogoClickedAsync()
        {
            if (_isBlastButtonEnable)
            {
                await _tooltip.OnLogoClickedAsync();
            }
        }

        private void BlastButtonEnable(bool isEnable)
        {
            _isBlastButtonEnable = isEnable;

            if (isEnable)
            {
                _featureBlast.FeatureBlastButton_Up();
                return;
            }

            _featureBlast.FeatureBlastButton_Disable();
        }

        protected virtual void AddFeatureBlastToHolder()
        {
            var featureBlastHolder = MachineEnvironment.SlotScene.FindById<GameComponent>(FeatureBoostHolder);
            featureBlastHolder.SetSingleChild(featureBlastHolder.CreateAdapter(_featureBlast.Root));
        }

        public void Handle(BetChanged message)
        {
            StateSwitch(false);
        }

        /// <summary>
        /// Changes the look only when the bet-based state differs from _isBlastActive, then reports
        /// the new state with StateChanged unless called for InitGame. An unchanged state returns
        /// early and sends nothing. For example, with a threshold of 50 and a bet of 40, the first
        /// call flips _isBlastActive from true to false and calls FeatureBlastContainer_Active.
        /// </summary>
        private void StateSwitch(bool isInitGame)
        {
            if (IsBetEnoughForBlast)
            {
                if (_isBlastActive) return;

                _featureBlast.FeatureBlastContainer_Inactive();
                _isBlastActive = true;
            }
            else
            {
                if (!_isBlastActive) return;

                _featureBlast.FeatureBlastContainer_Active();
                _isBlastActive = false;
            }

            if (!isInitGame)
                MachineEnvironment.EventAggregator.SendMessage(new StateChanged(_isBlastActive));
        }

        private void SetBet()
        {
            if (!_isBlastButtonEnable) return;

            // Coins are checked before the bet, so a player who cannot afford the threshold gets
            // the popup even if the bet already meets it.
            if (!IsPlayerCoinsEnoughForBoost)
            {
                RaiseOutOfCoinsAsync();
                return;
            }

            // When the bet already meets the threshold, the click does nothing further.
            if (!IsBetEnoughForBlast)
                ChangeBet();
        }

        protected virtual void ChangeBet()
        {
            MachineEnvironment.BetManager.SetFeatureValue((int)_betForBlastValue);
            // BetChanged is the message type this component handles, and that handling re-runs
            // StateSwitch(false).
            MachineEnvironment.EventAggregator.SendMessage(new BetChanged(MachineEnvironment.BetManager.LinesCount, MachineEnvironment.BetManager.TotalFeatureValue, isFeatureMode: false));
        }

        private async void RaiseOutOfCoinsAsync()
        {
            Awaiter awaiter = new Awaiter();
            awaiter.AddRef();
            // PopupIsClosed is sent only after the awaiter's task completes; the method is async
            // void, so SetBet returns without waiting for it.
            MachineEnvironment.EventAggregator.SendMessage(new OutOfCoinsPopup(awaiter));
            MachineEnvironment.EventAggregator.SendMessage<PopupIsOpened>();
            await awaiter.Task;
            MachineEnvironment.EventAggregator.SendMessage<PopupIsClosed>();
        }
    }
}
