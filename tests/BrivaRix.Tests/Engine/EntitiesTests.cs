/*
 * Checks that StickyWildSystem, run by one engine update, removes the overlay component from every
 * registered entity that carries both the overlay and the sticky-wild marker, and leaves entities
 * with only the overlay alone.
 */
using System;
using Monosyne;
using Monosyne.Entities;
using TelmeRia.Shared.Slot.ReelEngineInfra.Systems;
using Xunit;

namespace BrivaRix.Tests.Engine
{
    public class EntitiesTests
    {
        [Fact]
        public void StickyWildSystemStripsOnlyEntitiesThatCameToCarryBothComponents()
        {
            var engine = new Monosyne.Entities.Engine(new Game(), 4);
            new StickyWildSystem(engine, "Overlay").Register();
            Entity Make(params string[] components)
            {
                var entity = new Entity(engine);
                foreach (var name in components) entity.AddComponent(name, 1);
                entity.Register();
                return entity;
            }
            var wild = Make("Overlay", StickyWildSystem.StickyWildMarker);
            var plain = Make("Overlay");
            var late = Make("Overlay");
            // The marker is added after Register, so the system has to pick up entities whose
            // components change after registration, not only those that had both at registration.
            late.AddComponent(StickyWildSystem.StickyWildMarker, 1);

            engine.Update(new GameTime(TimeSpan.Zero, TimeSpan.FromMilliseconds(16)));

            var overlay = engine.GetComponentIndex("Overlay");
            Assert.False(wild.Has(overlay));
            Assert.False(late.Has(overlay));
            Assert.True(plain.Has(overlay));
        }
    }
}
