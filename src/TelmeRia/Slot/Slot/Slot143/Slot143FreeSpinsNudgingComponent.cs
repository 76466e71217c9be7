/*
 * Runs the free-spin nudge on the second reel engine. When a stop is requested during free spins,
 * either directly or through a scatter stop while regular free spins are on, it scans the result
 * view for reels only partly covered by nudging icons. For each such reel it records a shift
 * direction and flags the reel on the icon enumerator. Run, called later with an awaiter, hands
 * those reels to the moving component and holds the awaiter until the reels stop, and the moving
 * component's stop handler then clears the flags. A stop request must therefore come before Run,
 * which always reads the list the latest request produced.
 */
using System.Collections.Generic;
using TelmeRia.Core;
using TelmeRia.Shared.Slot.MultiEngine;
using TelmeRia.Slot.Components;
using TelmeRia.Slot.MultiEngine;
using TelmeRia.Slot.Slot.Slot124;
using TelmeRia.Slot.SlotCommon;
using Monosyne.Utils;

namespace TelmeRia.Slot.Slot.Slot143
{
    internal class Slot143FreeSpinsNudgingComponent : SlotComponent, IRunnerComponent
    {
        private IIconOperationsComponent _iconMovingComponent;
        private Slot143ReelEngine _reelEngine;
        private Slot143IconEnumerator _iconEnumerator;
        private Awaiter<bool> _awaiter;
        /// <summary>
        /// Starts empty so Run does nothing before the first stop request.
        /// </summary>
        private List<Slot124NudgingData> _movingData = new List<Slot124NudgingData>();

        public override void Initialize()
        {
            base.Initialize();
            var environment = (MultiEngineMachineEnvironment)MachineEnvironment;
            // Index 1 of the multi-engine arrays is used for both the reel engine and its icon
            // enumerator, and the moving component created below picks the same engine index.
            _reelEngine = (Slot143ReelEngine) environment.MultiReelEngines.ReelEngines[1];
            _iconEnumerator = (Slot143IconEnumerator) environment.MultIconEnumerators[1];
            _iconMovingComponent = new Slot143IconMovingComponent();
            _iconMovingComponent.Initialize(MachineEnvironment);
            GameStateMachine.MakeRequestToStopFreeSpin.Triggered += OnMakeRequestToStopFreeSpinTriggered;
            GameStateMachine.MakeRequestToStopScatter.Triggered += OnMakeRequestToStopScatterTriggered;
        }

        private void OnMakeRequestToStopFreeSpinTriggered(Monosyne.Events.Event obj)
        {
            // The list is replaced on every stop request and kept until the next one.
            _movingData = FindMovingData(GameStateMachine.Stop.CurrentResponse.ViewReels);
            foreach (var moving in _movingData)
            {
                _iconEnumerator.SetNudgingActive(moving.Reel, true);
                // SetNudgingDirection adds to a dictionary, so a reel's direction must be cleared
                // by SetNudgingActive(false), which happens when the slots stop, before it can be
                // set again.
                _iconEnumerator.SetNudgingDirection(moving.Reel, moving.Direction);
            }
        }

        private void OnMakeRequestToStopScatterTriggered(Monosyne.Events.Event obj)
        {
            if(MachineEnvironment.SlotState.IsRegularFreespins)
            {
                OnMakeRequestToStopFreeSpinTriggered(obj);
            }
        }

        public override void Unsubscribe()
        {
            GameStateMachine.MakeRequestToStopFreeSpin.Triggered -= OnMakeRequestToStopFreeSpinTriggered;
            GameStateMachine.MakeRequestToStopScatter.Triggered -= OnMakeRequestToStopScatterTriggered;
            base.Unsubscribe();
        }

        public override void Unload(SlotCommon.LoadContext context)
        {
            // Releasing here lets whoever waits on the awaiter continue when the component is
            // unloaded.
            _awaiter?.Release();
            _iconMovingComponent?.Deinitialize();
            base.Unload(context);
        }

        public void Run(Awaiter<bool> awaiter)
        {
            _awaiter = awaiter;
            // With no partly covered reels, or outside regular free spins, the awaiter is stored
            // but gets no extra reference, so the caller is not held.
            if (_movingData.Count == 0 || !MachineEnvironment.SlotState.IsRegularFreespins)
                return;
            
            // The extra reference is dropped by the slot-stop handler subscribed below, so the
            // caller waits for the nudged reels to stop; both handlers are subscribed before the
            // reels are started.
            _awaiter.AddRef();
            _iconMovingComponent.SubscribeCorrectAction(_movingData);
            _iconMovingComponent.SubscribeSlotStopAction(_awaiter, _movingData, null, null);
            _iconMovingComponent.StartMovingProcess(_movingData);
        }

        private List<Slot124NudgingData> FindMovingData(List<List<int>> viewReels)
        {
            var movingData = new List<Slot124NudgingData>();

            for (var reelIndex = 0; reelIndex < _reelEngine.ReelConfig.ReelCount; reelIndex++)
            {
                var onEdge = false;
                var countSymbols = 0;
                for (var j = 0; j < _reelEngine.ReelsColumnsHeight[reelIndex]; j++)
                {
                    // Counts the nudging-icon cells in the column, and onEdge records whether the
                    // last row holds one.
                    if (Slot143Constants.FsNudgingIcons.Contains(viewReels[reelIndex][j]))
                    {
                        if (j == _reelEngine.ReelsColumnsHeight[reelIndex] - 1)
                        {
                            onEdge = true;
                        }

                        countSymbols++;
                    }
                }

                // Only partly covered reels nudge. The shift is the number of uncovered rows and
                // is negative when the icons reach the last row: with height 5, icons in rows 0–2
                // give +2 and icons in rows 2–4 give -2.
                if (countSymbols != _reelEngine.ReelsColumnsHeight[reelIndex] && countSymbols != 0)
                {
                    var direction = _reelEngine.ReelsColumnsHeight[reelIndex] - countSymbols;
                    if (onEdge) direction *= -1;
                    if(!movingData.Exists(item => item.Reel == reelIndex))
                        movingData.Add(new Slot124NudgingData
                        {
                            Reel = reelIndex,
                            Direction = direction
                        });
                }
            }
            return movingData;
        }
    }
}
