/*
 * Collects nudge orders from Slot175NudgingEvent messages during a spin. When run as a runner
 * step, it hands them to a Slot175IconMovingComponent that spins, corrects and stops the reels.
 * Each message stores the reel's column from the current response and tells the icon enumerator
 * the direction and the edge symbol. Run holds a reference on the awaiter until the reels stop,
 * and Unload also releases any awaiter it holds.
 */
using System.Collections.Generic;
using System.Linq;
using TelmeRia.Core;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Slot.Components;
using TelmeRia.Slot.Slot.Slot124;
using TelmeRia.Slot.SlotCommon;
using Slots.Common;

namespace TelmeRia.Slot.Slot.Slot175
{
    internal class Slot175NudgingComponent : ListenerSlotComponent, IRunnerComponent, IListener<Slot175NudgingEvent>
    {
        /// <summary>
        /// Passed by reference to the icon moving component, which marks entries corrected and
        /// clears the list on stop.
        /// </summary>
        private readonly List<Slot175MovingData> _movingData = new List<Slot175MovingData>(); 
        private Awaiter<bool> _awaiter;
        private Slot175IconMovingComponent _iconMovingComponent;
        private Slot175IconEnumerator _slotIconEnumerator;

        public override void Initialize()
        {
            base.Initialize();
            _iconMovingComponent = new Slot175IconMovingComponent();
            _iconMovingComponent.Initialize(MachineEnvironment);
            _slotIconEnumerator = (Slot175IconEnumerator) MachineEnvironment.IconEnumerator;
        }

        public override void Unload(LoadContext context)
        {
            _awaiter?.Release();
            base.Unload(context);
        }

        public void Handle(Slot175NudgingEvent message)
        {
            var nudgedReelFirstSymbol = 0;
            var reelIcons = GetReelIcons(message.Reel);
            var data = new Slot175MovingData()
            {
                Direction =  message.Direction,
                Reel = message.Reel,
                ReelIcons = reelIcons
            };
            _movingData.Add(data);

            // A positive direction passes the column's first symbol, a negative direction its
            // last.
            if (message.Direction > 0)
            {
                nudgedReelFirstSymbol = reelIcons.First();
            }
            else
            {
                nudgedReelFirstSymbol = reelIcons.Last();
            }
            _slotIconEnumerator.SetNudgingDirection(message.Reel, message.Direction, nudgedReelFirstSymbol);
        }

        private List<int> GetReelIcons(int reel)
        {
            var _reelRows = new List<int>();
            var responseReels = GameStateMachine.Stop.CurrentResponse.ViewReels;
            // The row count comes from the first column, so the requested column must be at least
            // that long. ViewReels is indexed [reel][row].
            for (var rowIndex = 0; rowIndex < responseReels.First().Count; rowIndex++)
            {
                _reelRows.Add(responseReels[reel][rowIndex]);
            }
            return _reelRows;
        }

        public void Run(Awaiter<bool> awaiter)
        {
            // With no nudges, Run returns without taking a reference, so the awaiter is not held.
            if (!_movingData.Any())
            {
                return;
            }

            _awaiter = awaiter;
            _awaiter.AddRef();
            _iconMovingComponent.SubscribeCorrectAction(_movingData);
            // The stop handler is subscribed before the reels start, so the release cannot be
            // missed.
            _iconMovingComponent.SubscribeSlotStopAction(_awaiter, _movingData, null, null);
            _iconMovingComponent.StartMovingProcess(_movingData);
        }
    }
}
