/*
 * Decides when the bet-choice popup appears and runs the popup sequence. Initialize hooks the
 * "pt_button" click and two one-shot state-machine events. On InitGame entry, the component
 * records whether the first response is neither a bonus nor a scatter. On the first InitToIdle, it
 * shows the start popup and then the bet popup with its idle cycle, if that flag is set. A button
 * click shows the bet popup directly, without the idle cycle. A cancelled bonus shows it with the
 * idle cycle, unless free spins remain. One cancellation source, cancelled in Dispose, ends any
 * pending wait, and the resulting OperationCanceledException is swallowed.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using TelmeRia.Core;
using TelmeRia.Core.BaseGame.GameStateMachine.States;
using TelmeRia.Core.BaseGame.GameStateMachine.Transitions;
using TelmeRia.Core.ReelNetAPI;
using static TelmeRia.Shared.Slot.Events.SlotEvents;
using TelmeRia.Slot.Common.Denomination;
using TelmeRia.Slot.Components;
using TelmeRia.Slot.Components.PopupsComponents;
using TelmeRia.Slot.Events;
using Monosyne.Components;
using ReelsEngine;
using ReelsEngine.V2ToV3Migration;
using Slots.Common;
using Slots.Common.Helpers;
using TelmeRia.Shared;

namespace TelmeRia.Slot.Slot.Slot125.Popups
{
    internal class Slot125StartSlotPopupsComponent : ListenerSlotComponent, IListener<BonusCanceled>
    {
        protected const string BetSelectionPopupPath = "slot/popups/choosebet/scene.object";

        protected readonly IDenominationHelper DenominationHelper;

        /// <summary>
        /// This single source is shared by every popup path, so cancelling it in Dispose stops all
        /// of them at once.
        /// </summary>
        private readonly CancellationTokenSource _cancellationTokenSource;

        /// <summary>
        /// It stays false until InitGame's entering handler runs. If InitToIdle fires first, no
        /// start popups are shown.
        /// </summary>
        private bool _isEnabled;

        private GameComponent _popupButton;
        private ISoundPlayerWrapper _popupButtonSound;
        private SlotPopupController _slotPopupController;

        public Slot125StartSlotPopupsComponent(IDenominationHelper denominationHelper)
        {
            DenominationHelper = denominationHelper;
            _cancellationTokenSource = new CancellationTokenSource();
        }

        public override void Initialize()
        {
            base.Initialize();

            _slotPopupController = new SlotPopupController(MachineEnvironment.EventAggregator);

            _popupButtonSound = SoundPlayerWrapperBuilder.ToSoundWrapper(MachineEnvironment.SoundsScene.FindById<GameComponent>("feature_ui_button_sound"));
            _popupButton = MachineEnvironment.SlotScene.FindById<GameComponent>("pt_button");
            _popupButton.SubscribeOnClicked(OnShowPopupButtonClicked);

            GameStateMachine.InitToIdle.Triggered += ToIdleOnTriggered;
            GameStateMachine.InitGame.ParamedEntering += InitGameOnParamedEntering;
        }

        /// <summary>
        /// The component returns early while the current start-game spin response still lists free
        /// spins. Otherwise the bet popup opens with its idle cycle.
        /// </summary>
        public async void Handle(BonusCanceled e)
        {
            var currentResponse = MachineEnvironment.ResponseWrapper.REStartGameResponse.SpinResponse;
            var hasFreeSpins = currentResponse.FreeSpins.Count > 0;
            if (hasFreeSpins)
                return;

            try
            {
                await ShowBetSelectionPopup(true, _cancellationTokenSource.Token);
            }
            catch (OperationCanceledException) { }
        }

        /// <summary>
        /// The handler unsubscribes itself, so only the first entry into InitGame decides whether
        /// start popups appear.
        /// </summary>
        private void InitGameOnParamedEntering(SpinResponse current, SpinResponse previous)
        {
            GameStateMachine.InitGame.ParamedEntering -= InitGameOnParamedEntering;
            _isEnabled = !current.IsBonus && !current.IsScatter;
        }

        private void OnShowPopupButtonClicked()
        {
            Utils.PlaySound(_popupButtonSound);
            ShowPopups(false);
        }

        /// <summary>
        /// This is also one-shot, so the start sequence runs at most once per component.
        /// </summary>
        private void ToIdleOnTriggered(Monosyne.Events.Event e)
        {
            GameStateMachine.InitToIdle.Triggered -= ToIdleOnTriggered;
            if (_isEnabled)
                ShowPopups(true);
        }

        /// <summary>
        /// The OpenPopup scope stays open across both popups and is disposed when they finish or
        /// are cancelled. The onStart flag both adds the start popup and turns on the bet popup's
        /// idle cycle.
        /// </summary>
        private async void ShowPopups(bool onStart)
        {
            using (SlotEventsHelper.OpenPopup(MachineEnvironment.EventAggregator))
            {
                try
                {
                    if (onStart)
                        await ShowStartSlotPopup().WithCancellation(_cancellationTokenSource.Token);

                    // If Dispose has already cancelled the source, this check stops a bet popup
                    // from being created.
                    if (_cancellationTokenSource.IsCancellationRequested)
                        return;

                    await ShowBetSelectionPopup(onStart, _cancellationTokenSource.Token);
                }
                catch (OperationCanceledException) { }
            }
        }

        /// <summary>
        /// One reference is added to the awaiter before the message is sent, and the caller waits
        /// on the awaiter's task before moving on to the bet popup.
        /// </summary>
        protected virtual Task ShowStartSlotPopup()
        {
            var awaiter = new Awaiter();
            awaiter.AddRef();

            MachineEnvironment.EventAggregator.SendMessage(new StartSlotPopup(awaiter, "start", true));
            return awaiter.Task;
        }

        /// <summary>
        /// Paytables and bet ids both come from the current start-game spin response. The token is
        /// checked again after the async creation, so a popup built after cancellation is never
        /// initialized.
        /// </summary>
        protected virtual async Task<Slot125BetSelectionPopup> CreateBetSelectionPopup(bool showIdleAnimation, CancellationToken token)
        {
            var response = MachineEnvironment.ResponseWrapper.REStartGameResponse.SpinResponse;

            var payTables = DenominationHelper.GetDenominationPaytables(response);
            var betIds = response.GetDenominationFeature();

            var popup = await MachineEnvironment.SlotUiControlFactory.CreateAndInitializeAsync<Slot125BetSelectionPopup>(token);
            token.ThrowIfCancellationRequested();

            popup.PostInitialize(MachineEnvironment, payTables, betIds, showIdleAnimation);

            return popup;
        }

        private async Task ShowBetSelectionPopup(bool showIdleAnimation, CancellationToken token)
        {
            var popup = await CreateBetSelectionPopup(showIdleAnimation, token);
            await _slotPopupController.ShowAsyncV3(popup.SceneObject).WithCancellation(token);
        }

        /// <summary>
        /// The source is cancelled before base disposal, so any awaiting popup path stops through
        /// OperationCanceledException.
        /// </summary>
        public override void Dispose()
        {
            _cancellationTokenSource.Cancel();
            base.Dispose();
        }
    }
}
