/*
 * Counts down to the start time of a PuzzleProgressFeatureTimer and shows the remaining time on
 * every registered DominoFeatureCounter. Initialize must run first: it builds the timer and a
 * Countdown fed by GetTime, UpdateCounters and OnCountdownCompleted, and stores the frame pulse
 * that Start hooks. While started, each frame calls Countdown.Update. On completion the component
 * unhooks itself and raises Complete.
 */
using System;
using System.Collections.Generic;
using TelmeRia.Shared.Slot.Components.PuzzleFeature;
using TelmeRia.Slot.Components;
using Monosyne;
using Slots.Common.Utils;

namespace TelmeRia.Shared.Slot.Components.DominoFeature.Timer
{
    public class DominoTimerComponent : SlotComponent
    {
        public event Action Complete;

        private readonly List<DominoFeatureCounter> _counters = new List<DominoFeatureCounter>();

        private PuzzleProgressFeatureTimer _timer;
        private Countdown _countdown;
        private IFramePulse _framePulse;

        public override void Initialize()
        {
            base.Initialize();

            _timer = new PuzzleProgressFeatureTimer(GameStateMachine, MachineEnvironment.EventAggregator);

            _countdown = new Countdown(GetTime, UpdateCounters, OnCountdownCompleted);
            _framePulse = MachineEnvironment.Game.FramePulse;
        }

        private TimeSpan GetTime()
        {
            // Uses local DateTime.Now, so the remaining time turns negative once the start time
            // has passed.
            return _timer.StartDateTime - DateTime.Now;
        }

        private void UpdateCounters(TimeSpan timeSpan)
        {
            _counters.ForEach(counter =>
            {
                counter.SetTime(timeSpan);
            });
        }

        public void AddCounter(DominoFeatureCounter counter)
        {
            _counters.Add(counter);
        }

        public void RemoveCounter(DominoFeatureCounter counter)
        {
            _counters.Remove(counter);
        }

        public void Start()
        {
            // Each call adds another frame handler; completion and Dispose both call Stop to
            // remove it.
            _framePulse.FramePulsate += OnFramePulsated;
        }

        public void Stop()
        {
            _framePulse.FramePulsate -= OnFramePulsated;
        }

        private void OnFramePulsated(float time)
        {
            _countdown.Update();
        }

        private void OnCountdownCompleted()
        {
            // Unhooks before raising Complete so no further countdown updates run after it.
            Stop();

            Complete?.Invoke();
        }

        public override void Dispose()
        {
            Stop();

            _counters.Clear();

            base.Dispose();
        }
    }
}
