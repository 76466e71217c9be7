/*
 * Holds back the end of a spin until the longest stop delay reported by the landing animators has
 * passed. Run asks every animator for its delay and takes the largest. If that delay is positive,
 * it plays an empty timed action on an activator driven by the slot game's frame pulse and holds a
 * reference on the caller's awaiter until the action finishes. The activator is paused whenever
 * the game scene turns inactive, so the delay does not elapse while the scene is inactive.
 */
using System.Collections.Generic;
using System.Linq;
using TelmeRia.Core;
using Monosyne.Actions;
using Monosyne.Actions.Interval;
using Monosyne.Ext.Utils;

namespace TelmeRia.Slot.Components.LandingAnimator
{
    internal class AfterStopDelayComponent : SlotComponent, IRunnerComponent
    {
        private readonly IList<ILandingAnimator> _landingAnimators;

        private ActionActivator _actionActivator;

        public AfterStopDelayComponent(IList<ILandingAnimator> landingAnimators)
        {
            _landingAnimators = landingAnimators;
        }

        public override void Initialize()
        {
            base.Initialize();
            _actionActivator = new ActionActivator(MachineEnvironment.SlotScene.Game.FramePulse);
            MachineEnvironment.GameScene.ActiveChanged += OnActiveChanged;
        }

        public override void Unsubscribe()
        {
            MachineEnvironment.GameScene.ActiveChanged -= OnActiveChanged;
            base.Unsubscribe();
        }

        private void OnActiveChanged(Monosyne.Components.GameComponent pulser)
        {
            _actionActivator.Pause = !pulser.Active;
        }

        private AbstractIntervalAction GetDelayAction()
        {
            // Max over an empty animator list throws. Example: delays of 300, 0 and 500 give 500.
            var delay = _landingAnimators.Max(x => x.GetSlotStopDelay());

            if (delay <= 0)
            {
                return null;
            }

            return new EmptyIntervalAction(delay);
        }

        public void Run(Awaiter<bool> awaiter = null)
        {
            var action = GetDelayAction();

            // A zero or negative delay returns at once without touching the awaiter or the
            // activator.
            if (action == null)
            {
                return;

            }
            awaiter.AddRef();

            // Stopping first drops any delay still running from an earlier call before the new
            // action replaces it.
            _actionActivator.Stop();

            _actionActivator.Action = action;
            _actionActivator.Start();
            // Done is hooked through the subscribe and unsubscribe pair, so the awaiter reference
            // taken above is released when the delay ends.
            EventUtils.SubscribeFireOnceEvent
            (
                a => action.Done += a,
                a => action.Done -= a,
                () => awaiter.Release()
            );
        }
    }
}
