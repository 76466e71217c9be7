/*
 * Queues nudge requests and plays them one after another when the runner calls Run. Each
 * Slot175NudgingEvent copies the reel's view icons from the stop response into a
 * Slot175MovingData. It also tells the symbol enumerator the direction and the icon leaving the
 * view. Run gives each queued nudge, in arrival order, its correction and stop subscriptions,
 * starts its animation, waits the configured start delay, moves the reel and waits the nudging
 * duration. Whether the loop finishes or is cancelled, the enumerator's nudging data and the queue
 * are then cleared.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using TelmeRia.Core;
using TelmeRia.Slot.Components;
using TelmeRia.Slot.Slot.Slot109;
using TelmeRia.Slot.Slot.Slot175;
using TelmeRia.Slot.Slot.Slot205.Nudging.Animation;
using Monosyne;
using ReelsEngine.V2ToV3Migration;
using Slots.Common;
using Slots.Common.Helpers;

namespace TelmeRia.Slot.Slot.Slot205.Nudging
{
    internal class Slot205NudgingComponent : ListenerSlotComponent,
        IRunnerComponent,
        IListener<Slot175NudgingEvent>
    {
        private readonly INudgingAnimationController _nudgingAnimationController;
        private readonly Slot205Config _slotConfig;
        private Slot205IconMovingComponent _iconMovingComponent;
        private Slot205SymbolEnumerator _slotIconEnumerator;
        /// <summary>
        /// Filled by Handle and emptied at the end of every Run that finds it non-empty.
        /// </summary>
        private readonly List<Slot175MovingData> _movingData = new List<Slot175MovingData>();

        public Slot205NudgingComponent(Slot205Config slotConfig, INudgingAnimationController nudgingAnimationController)
        {
            _slotConfig = slotConfig;
            _nudgingAnimationController = nudgingAnimationController;
        }

        public override void Initialize()
        {
            base.Initialize();

            _iconMovingComponent = new Slot205IconMovingComponent();
            _iconMovingComponent.Initialize(MachineEnvironment);

            // A direct cast, so an enumerator of any other type throws here.
            _slotIconEnumerator = (Slot205SymbolEnumerator) MachineEnvironment.IconEnumerator;
        }

        /// <summary>
        /// The row count comes from the first reel; for example, 4 rows give a 4-item copy of the
        /// given reel's column.
        /// </summary>
        private List<int> GetReelIcons(int reel)
        {
            var icons = new List<int>();
            List<List<int>> viewReels = GameStateMachine.Stop.CurrentResponse.ViewReels;
            var iconCount = viewReels.First().Count;
            for (int i = 0; i < iconCount; i++)
            {
                icons.Add(viewReels[reel][i]);
            }

            return icons;
        }
        
        /// <summary>
        /// A frame-pulsed wait that ends early with an OperationCanceledException when the
        /// machine's token is cancelled.
        /// </summary>
        private Task Wait(int duration)
        {
            return GameTimer.Wait(duration, MachineEnvironment.SlotScene.GetFramePulse(), MachineEnvironment.CancellationTokenSource.Token);
        }

        public void Handle(Slot175NudgingEvent message)
        {
            var icons = GetReelIcons(message.Reel);
            // The icon leaving the view is the first one for a positive direction and the last for a
            // negative one.
            var firstIconInDirection = message.Direction > 0 ? icons.First() : icons.Last();
            var slot175MovingData = new Slot175MovingData
            {
                Direction = message.Direction,
                Reel = message.Reel,
                ReelIcons = icons
            };

            _movingData.Add(slot175MovingData);

            _slotIconEnumerator.SetNudgingDirection(message.Reel, message.Direction, firstIconInDirection);
        }

        /// <summary>
        /// An async void method: completion is signalled only through the awaiter, which AddRef
        /// holds and finally releases. An empty queue returns before AddRef, so there is nothing to
        /// release.
        /// </summary>
        public async void Run(Awaiter<bool> awaiter)
        {
            if (!_movingData.Any())
            {
                return;
            }

            try
            {
                awaiter.AddRef();

                foreach (var data in _movingData)
                {
                    // A cancellation noticed between nudges returns early; finally still clears
                    // the data and releases the awaiter.
                    if (MachineEnvironment.CancellationTokenSource.IsCancellationRequested)
                    {
                        return;
                    }

                    _iconMovingComponent.SubscribeCorrectAction(data);
                    _iconMovingComponent.SubscribeSlotStopAction(data);
                    // The animation task is not awaited; the reel move starts after the configured
                    // delay instead.
                    _nudgingAnimationController.StartNudgeAnimationAsync(data.Reel, data.Direction,
                        MachineEnvironment.CancellationTokenSource.Token);
                    // A cancellation during either wait is caught below and ends the loop quietly.
                    await Wait(_slotConfig.DelayBeforeStartNudging)
                        .WithCancellation(MachineEnvironment.CancellationTokenSource.Token);
                    _iconMovingComponent.StartMovingProcess(data);
                    await Wait(_slotConfig.NudgingDuration)
                        .WithCancellation(MachineEnvironment.CancellationTokenSource.Token);
                }
            }
            catch (System.OperationCanceledException)
            {
            }
            finally
            {
                _slotIconEnumerator.ClearNudgingData();
                _movingData.Clear();
                awaiter.Release();
            }
        }
    }
}
