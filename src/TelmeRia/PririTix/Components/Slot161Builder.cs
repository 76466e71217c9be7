/*
 * Extends the Slot147 build for Slot161 with a default multi-engine reel engine, passed 0, and a
 * puzzle progress panel, neither tied to an anchor component.
 */
using TelmeRia.Slot.MultiEngine;
using TelmeRia.Shared.Slot.Components.PuzzleFeature.Panel;

namespace TelmeRia.PririTix.Components
{
    public class Slot161Builder : Slot147Builder<TelmeRia.Slot.BootstrapperModules.Slot161BuilderModule>
    {
        public Slot161Builder(SlotBootstrapper bootstrapper) : base(bootstrapper)
        {
        }

		protected override void AddComponentsInternal()
        {
            base.AddComponentsInternal();
            
            Bootstrapper
                .AddComponent<MultiEngineDefaultReelEngineComponent>(0)
                .AddComponent<PuzzleProgressPanelComponent>();
        }
    }
}
