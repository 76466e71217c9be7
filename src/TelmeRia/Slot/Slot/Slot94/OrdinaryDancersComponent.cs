/*
 * Runs the ordinary dancer for icon 12 and handles resuming respins. The dancer runs only when
 * every entry of the last reel is icon 12. A Restored message or an IsRecoveryRespins call records
 * whether a respin must be resumed. That flag then triggers a spin in OnSlotStarted, or once when
 * free spins end and the game returns to idle. Entering Scatter shifts icon 12 out of each tracked
 * reel index.
 */
using System.Collections.Generic;
using System.Linq;
using TelmeRia.Core;
using TelmeRia.Core.Binders.V2;
using Monosyne.Events;
using Monosyne.Ext;
using Slots.Common;

namespace TelmeRia.Slot.Slot.Slot94
{
    public class OrdinaryDancersComponent : CabaretRougeBaseDancersComponent, IListener<CabaretRougeRespins.Restored>
    {
        private bool _isRecoveryReSpins;
        
        protected override int PathIndex => 1;
        protected override int IconIndex => 12;

        public OrdinaryDancersComponent(IEventAggregator eventAggregator) : base(eventAggregator) { }

        protected override bool IsNeedRun(List<int> lastReel)
        {
            // An empty reel also passes, since 0 matches equal a count of 0.
            return lastReel.Count(icon => icon == IconIndex) == lastReel.Count;
        }

        public override void Initialize()
        {
            AddAnimation(GameStateMachine.IdleToMakeRequest);
            GameStateMachine.EndFreeSpinToIdle.Triggered += EndFreeSpinToIdleOnTriggered;
            GameStateMachine.Scatter.Entering += ScatterOnEntering;
        }

        private void EndFreeSpinToIdleOnTriggered(Event @event)
        {
            // The flag is cleared before DoSpin, so this transition starts at most one recovery
            // spin per recorded flag.
            if(!_isRecoveryReSpins)
                return;

            _isRecoveryReSpins = false;
            GameStateMachine.DoSpin();
        }

        private void ScatterOnEntering()
        {
            foreach (var reelIndex in ReferenceObject.ReelIndexes)
            {
                ClearAndApplyShift(IconIndex, reelIndex);
            }
            // Cleared after the loop, since clearing the list while foreach enumerates it would
            // throw.
            ReferenceObject.ReelIndexes.Clear();
        }

        protected override bool IsRecoveryRespins(List<List<int>> viewReels)
        {
            // Keeps the base result so that OnSlotStarted and the end-of-free-spins handler can
            // act on it.
            _isRecoveryReSpins = base.IsRecoveryRespins(viewReels);
            return _isRecoveryReSpins;
        }

        public override void OnSlotStarted()
        {
            base.OnSlotStarted();
            if(_isRecoveryReSpins)
                GameStateMachine.DoSpin();
        }

        public override void Run(Awaiter<bool> awaiter)
        {
            base.Run(awaiter);
            // After the base run, a finishing respin shifts icon 12 at index 0 through the
            // overridable hook below.
            if(IsFinishReSpin)
                ApplyShiftInFinishRespin();
        }

        public void Handle(CabaretRougeRespins.Restored message)
        {
            IsRecoveryRespins(message.ViewReels);
        }

        protected virtual void ApplyShiftInFinishRespin()
        {
            ApplyShift(IconIndex, 0);
        }
    }
}
