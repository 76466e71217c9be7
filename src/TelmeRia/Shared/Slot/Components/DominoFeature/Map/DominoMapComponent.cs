/*
 * Opens the progressive map popup whenever a ShowMapEvent arrives. The handler works out which map
 * segment has been reached from the stop state's current spin response. It then builds the popup
 * asynchronously, marks its segments and optionally starts the segment animation. The popup's
 * counter is attached to the shared timer only while the popup is on screen. Handle relies on
 * Initialize having created the popup controller and action activator, and Dispose stops the
 * activator.
 */
using System.Linq;
using TelmeRia.Shared.Slot.Components.DominoFeature.Map;
using TelmeRia.Shared.Slot.Components.DominoFeature.Timer;
using TelmeRia.Slot.Components;
using TelmeRia.Slot.Components.PopupsComponents;
using Monosyne;
using Monosyne.Actions;
using Monosyne.Actions.Interval;
using Monosyne.Scene.V3;
using static TelmeRia.Shared.Slot.Components.DominoFeature.DominoEvents;
using GameTimer = Monosyne.GameTimer;

namespace TelmeRia.Shared.Slot.Components.DominoFeature.Map
{
    public partial class DominoMapComponent : ListenerSlotComponent, Slots.Common.IListener<ShowMapEvent>
    {
        private const int ScaleTime = 500;
        private const int AnimWaitingTime = 500;
        private const int StartAnimFlowDelay = 1500;
        private const int MaxFade = 200;
        private const int FadingDuration = 500;

        private readonly DominoTimerComponent _timer;
        private readonly Vector2D _animationStartScale = new Vector2D(0.33f, 0.33f);
        private readonly Vector2D _animationEndScale = Vector2D.One;
        private SlotPopupController _popupController;
        private ActionActivator _actionActivator;

        public DominoMapComponent(DominoTimerComponent timer)
        {
            _timer = timer;
        }

        public override void Initialize()
        {
            base.Initialize();
            _popupController = new SlotPopupController(MachineEnvironment.EventAggregator);
            _actionActivator = new ActionActivator(MachineEnvironment.Game.FramePulse);
        }

        public async void Handle(ShowMapEvent message)
        {
            // Nothing is built once the machine's cancellation has been requested.
            if (MachineEnvironment.CancellationTokenSource.IsCancellationRequested)
            {
                return;
            }

            try
            {
                var currentProgressId = GetCurrentProgress(GameStateMachine.Stop.CurrentResponse);
                var popup = await MachineEnvironment.SlotUiControlFactory.CreateAndInitializeAsync<DominoMapPopup>(MachineEnvironment.CancellationTokenSource.Token);
                popup.SetProgress(currentProgressId);

                if (message.ShowAnimation)
                {
                    // The animation is given the segment just before the current one; for example,
                    // progress 4 animates segment 3.
                    ShowAnimation(popup, currentProgressId - 1);
                }

                // The counter is registered with the timer only while the popup's show task runs,
                // and it is removed once ShowAsyncV3 completes.
                _timer.AddCounter(popup.Counter);
                await _popupController.ShowAsyncV3(popup);
                _timer.RemoveCounter(popup.Counter);
            }
            catch (System.OperationCanceledException) { }
            finally
            {
                // Release runs after success, after a swallowed cancellation and when any other
                // exception leaves the try.
                message.Release();
            }
        }

        /// <summary>
        /// Converts the first progressive state's raw progress into a map segment index. Each whole
        /// line contributes SegmentsAmountInLine segments, and the remainder within the current
        /// line is walked against the board templates. For instance, with templates of 5 and 8, a
        /// remainder of 12 passes the first (12-5=7) and fails the second (7-8&lt;0), adding 1
        /// segment. ProgressiveStates that is not a List, or that is empty, yields 0.
        /// </summary>
        private int GetCurrentProgress(TelmeRia.Core.ReelNetAPI.SpinResponse response)
        {
            var progressiveState = response.ProgressiveStates as System.Collections.Generic.List<Slots.Common.API.Model.Machine.ProgressiveState>;
            var firstProgressiveState = progressiveState?.FirstOrDefault();

            if (firstProgressiveState == null)
            {
                return 0;
            }
            
            var fullProgress = firstProgressiveState.currentProgress;

            var overTier = fullProgress / DominoConstants.DominoesAmountInLine;
            var total = fullProgress % DominoConstants.DominoesAmountInLine;
            var underTier = 0;
            for (int i = 0; i < DominoConstants.BoardDominoesAmountTemplates.Count; i++)
            {
                total -= DominoConstants.BoardDominoesAmountTemplates[i];
                if (total < 0)
                {
                    break;
                }

                underTier = i + 1;
            }

            return overTier * DominoConstants.SegmentsAmountInLine + underTier;
        }

        public override void Dispose()
        {
            _actionActivator.Stop();
            base.Dispose();
        }
    }
}
