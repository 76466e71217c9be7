using System.Collections.Generic;
using System.Linq;
using TelmeRia.Shared.Slot.ReelEngineInfra.Systems;
using TelmeRia.Slot.EnvironmentComponents;
using Monosyne.Entities;
using ReelsEngine.Components;

namespace TelmeRia.Shared.Slot.StickyIcons
{
    /// <summary>
    /// Keeps the sticky icons of the reels in place: the sticky icon entities (those marked "WildAnim",
    /// which the slots create over the stopped icons they hold) lose every frame the velocity that a spinning
    /// reel gives its entities, so they stay where they were put while the reels spin under them, re-spin
    /// after re-spin, until the slot removes them.
    /// </summary>
    public class StickyIconComponent : EnvironmentComponent
    {
        private readonly List<StickyWildSystem> _systems = new List<StickyWildSystem>();

        /// <summary>
        /// The entity engines whose sticky icons are kept: the machine's reel engine's.
        /// </summary>
        protected virtual IEnumerable<Engine> StickyEntitiesEngines => new[] { MachineEnvironment.ReelEngine.EntitiesEngine };

        public override void Initialize()
        {
            base.Initialize();
            foreach (var engine in StickyEntitiesEngines)
            {
                var system = new StickyWildSystem(engine, ComponentNames.Velocity);
                system.Register();
                _systems.Add(system);
            }
        }

        public override void Deinitialize()
        {
            _systems.ForEach(system => system.Unregister());
            _systems.Clear();
            base.Deinitialize();
        }
    }
}
