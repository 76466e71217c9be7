/*
 * Subscribe attaches handlers to every engine of a multi-engine environment; each handler raises
 * this component's event again, tagged with that engine's EngineInfo. A detach closure is saved
 * for each engine, and Unsubscribe runs and clears them all. The count and engine list are read
 * from the environment on every access.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using TelmeRia.Core;
using TelmeRia.Shared.Slot.MultiEngine;
using TelmeRia.Slot.EnvironmentComponents;
using TelmeRia.Slot.MultiEngine;

namespace TelmeRia.Shared.Slot.EnvironmentComponents.Decorators
{
    /// <summary>
    /// Gives the reel engines of a multi-engine machine as one IMultiReelEngine: while subscribed, the events
    /// of every engine are raised again with the engine they come from.
    /// </summary>
    public class MultiReelEngineDecoratorComponent : EnvironmentComponent, IMultiReelEngine
    {
        /// <summary>
        /// One closure per engine; each removes exactly the five delegates added for it.
        /// </summary>
        private readonly List<Action> _unsubscribes = new List<Action>();

        public event Action<EngineInfo, int> ReelStopped;
        public event Action<EngineInfo, int> ReelAccelerated;
        public event Action<EngineInfo, int> ReelDirectionChanged;
        public event Action<EngineInfo> SlotsStopped;
        public event Action<EngineInfo> SlotsAccelerated;

        /// <summary>
        /// This cast throws on an environment that is not multi-engine. Subscribe checks the type
        /// first instead.
        /// </summary>
        private MultiReelEngines Engines => ((MultiEngineMachineEnvironment)MachineEnvironment).MultiReelEngines;

        public int EnginesCount => Engines.EnginesCount;

        public ReadOnlyCollection<ReelEngine> ReelEngines => Engines.ReelEngines;

        /// <summary>
        /// Only a multi-engine machine has engines to follow; on another the decorator raises nothing.
        /// </summary>
        public override void Subscribe()
        {
            base.Subscribe();
            if (!(MachineEnvironment is MultiEngineMachineEnvironment multiEnvironment) || multiEnvironment.MultiReelEngines == null)
            {
                return;
            }

            var engines = multiEnvironment.MultiReelEngines.ReelEngines;
            for (var i = 0; i < engines.Count; i++)
            {
                // Built once per engine, so every event from engine i carries the same info with
                // index i. For example, with two engines, reel 3 stopping on the second raises
                // ReelStopped with index 1 and reel 3.
                var info = new EngineInfo(i, engines[i]);
                var engine = engines[i];
                // The lambdas are kept in locals so the same instances can be removed later.
                Action<int> reelStopped = reel => ReelStopped?.Invoke(info, reel);
                Action<int> reelAccelerated = reel => ReelAccelerated?.Invoke(info, reel);
                Action<int> directionChanged = reel => ReelDirectionChanged?.Invoke(info, reel);
                Action slotsStopped = () => SlotsStopped?.Invoke(info);
                Action slotsAccelerated = () => SlotsAccelerated?.Invoke(info);
                // Each Subscribe adds a fresh set; calling it twice without Unsubscribe raises
                // every event twice.
                engine.ReelStoped += reelStopped;
                engine.ReelAccelerated += reelAccelerated;
                engine.ReelDirectionChange += directionChanged;
                engine.SlotsStoped += slotsStopped;
                engine.SlotsAccelerated += slotsAccelerated;
                _unsubscribes.Add(() =>
                {
                    engine.ReelStoped -= reelStopped;
                    engine.ReelAccelerated -= reelAccelerated;
                    engine.ReelDirectionChange -= directionChanged;
                    engine.SlotsStoped -= slotsStopped;
                    engine.SlotsAccelerated -= slotsAccelerated;
                });
            }
        }

        public override void Unsubscribe()
        {
            // Handlers are detached before the base unsubscribes. The list is cleared, so a second
            // Unsubscribe does nothing.
            _unsubscribes.ForEach(unsubscribe => unsubscribe());
            _unsubscribes.Clear();
            base.Unsubscribe();
        }
    }
}
