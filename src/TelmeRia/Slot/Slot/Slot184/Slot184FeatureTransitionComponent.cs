/*
 * Shows the Slot184 progressive map popup in two ways: animated when a
 * Slot184ProgressiveStateChangedEvent arrives, and static when the player clicks the "btn_map"
 * button. Between GoodFortuneStart and GoodFortuneEnd, the button is disabled so the map cannot be
 * opened by hand. Initialize must run before any event or click, because it creates the popup
 * controller and finds the button that the handlers use. Each popup is set up from the spin
 * result, the config's grand jackpot ids, the jackpot component's multipliers and the bet
 * manager's total feature value.
 */
using System.Threading.Tasks;
using TelmeRia.Slot.Components.PopupsComponents;
using static TelmeRia.Slot.Slot.Slot147.Slot147Events;
using TelmeRia.Slot.Slot.Slot184.Events;
using TelmeRia.Slot.Slot.Slot184.Jackpot;
using TelmeRia.Slot.Slot.Slot184.ProgressiveMap;
using ZALVETIA.Common.UserInterface.Popups;
using System;
using System.Threading;
using Monosyne.Scene.V3.Widgets;
using Slots.Common;
using Unit = Monosyne.Unit;
using Monosyne.Ext.Utils;
using TelmeRia.Slot.Components;

namespace TelmeRia.Slot.Slot.Slot184
{
    internal class Slot184FeatureTransitionComponent : ListenerSlotComponent, 
        IListener<Slot184ProgressiveStateChangedEvent>,
        IListener<GoodFortuneStart>,
        IListener<GoodFortuneEnd>
    {
        /// <summary>
        /// Given to Task.Delay in milliseconds, so an animated popup closes itself after 6 seconds.
        /// </summary>
        private const int AutoCloseDelay = 6000;

        private readonly Slot184JackpotComponent _jackpotComponent;
        private readonly Slot184Config _config;
        private SlotPopupController _popupController;
        private ButtonNode _openMapButton;

        public Slot184FeatureTransitionComponent(Slot184JackpotComponent jackpotComponent, Slot184Config config)
        {
            _jackpotComponent = jackpotComponent;
            _config = config;
        }

        public override void Initialize()
        {
            base.Initialize();
            _popupController = new SlotPopupController(MachineEnvironment.EventAggregator);
            _openMapButton = MachineEnvironment.GameScene.FindById<ButtonNode>("btn_map");
            _openMapButton.Clicked += OpenMapButtonClicked;
        }

        public override void Deinitialize()
        {
            // Must mirror the subscription made in Initialize, or a deinitialized component would
            // still react to clicks.
            _openMapButton.Clicked -= OpenMapButtonClicked;
            base.Deinitialize();
        }

        /// <summary>
        /// The message is released only after the task from ShowAsyncV3 completes, so whoever waits
        /// on that release waits for the popup.
        /// </summary>
        public async void Handle(Slot184ProgressiveStateChangedEvent message)
        {
            await ShowPopupAsync(true, message.CurrentStageId);
            message.Release();
        }

        public void Handle(GoodFortuneStart message)
        {
            DisableMapButton();
        }

        public void Handle(GoodFortuneEnd message)
        {
            EnableMapButton();
        }

        private void EnableMapButton()
        {
            _openMapButton.Disabled = false;
        }

        private void DisableMapButton()
        {
            _openMapButton.Disabled = true;
        }

        /// <summary>
        /// Opens the map with no progress animation; currentStage keeps its default of 0, and
        /// nothing closes the popup automatically.
        /// </summary>
        private async void OpenMapButtonClicked()
        {
            await ShowPopupAsync(false);
        }

        private Task ShowPopupAsync(bool needToAnimate, int currentStage = 0)
        {
            // Uses the current spin result if there is one, otherwise the last spin result stored
            // in the game response, for example when the map is opened before any spin this
            // session.
            var resultSource = MachineEnvironment.ResponseWrapper.SpinResult ??
                               MachineEnvironment.ResponseWrapper.GameResponse.lastSpinResult;

            Slot184ProgressiveMapPopup popup = CreatePopup();
            popup.Configure(resultSource, _config.GrandJackpotIds, _jackpotComponent.GetMultipliers(),
                MachineEnvironment.BetManager.TotalFeatureValue, needToAnimate);

            if (needToAnimate)
            {
                // The progress animation starts before the popup is shown, using the stage id
                // carried by the event.
                popup.AnimateProgress(currentStage);
                // The close runs after the delay, or right away once the token is cancelled, since
                // the cancellation is caught.
                CloseAfterDelay(popup);
            }

            return _popupController.ShowAsyncV3(popup);
        }

        /// <summary>
        /// Runs as fire-and-forget async void, so ShowPopupAsync goes straight on to showing the
        /// popup and does not wait for the delay.
        /// </summary>
        private async void CloseAfterDelay(Slot184ProgressiveMapPopup popup)
        {
            try
            {
                await Task.Delay(AutoCloseDelay, MachineEnvironment.CancellationTokenSource.Token);
            }
            catch (OperationCanceledException)
            {
            }

            popup.Close();
        }

        private Slot184ProgressiveMapPopup CreatePopup()
        {
            return MachineEnvironment.SlotUiControlFactory.CreateAndInitialize<Slot184ProgressiveMapPopup>();
        }
    }
}
