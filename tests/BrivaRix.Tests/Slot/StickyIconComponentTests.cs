/*
 * Checks that a StickyIconComponent takes the velocity away from entities carrying the sticky wild
 * marker on each entity update, and stops doing so after Deinitialize. Entities without the marker
 * keep their velocity throughout. The LoadContext and MachineEnvironment get nulls wherever the
 * component does not reach. A five-reel, three-line ReelEngine is attached so that its
 * EntitiesEngine is the engine the component works on. The order is fixed: environment,
 * Initialize, then entity creation and updates.
 */
using System;
using System.Threading;
using Monosyne;
using Monosyne.Entities;
using ReelsEngine;
using ReelsEngine.Components;
using Slots.Common;
using TelmeRia.Core;
using TelmeRia.Core.BaseGame;
using TelmeRia.Shared.Slot.EnvironmentComponents;
using TelmeRia.Shared.Slot.ReelEngineInfra.Systems;
using TelmeRia.Shared.Slot.StickyIcons;
using TelmeRia.Slot;
using TelmeRia.Slot.SlotCommon;
using Xunit;

#pragma warning disable CS0618 // LoadContext and MachineEnvironment are obsolete in the parts, and still what they run on.

namespace BrivaRix.Tests.Slot
{
    public class StickyIconComponentTests
    {
        /// <summary>
        /// Registers a new entity at the origin with velocity (0, 10). Only a sticky icon also gets
        /// StickyWildMarker set to true. Register is the last call, after every component has been
        /// added.
        /// </summary>
        private static Entity Icon(Monosyne.Entities.Engine engine, bool sticky)
        {
            var entity = new Entity(engine);
            entity.AddComponent(ComponentNames.Position, Vector2D.Zero);
            entity.AddComponent(ComponentNames.Velocity, new Vector2D(0, 10));
            if (sticky)
            {
                entity.AddComponent(StickyWildSystem.StickyWildMarker, true);
            }
            entity.Register();
            return entity;
        }

        [Fact]
        public void StickyIconsStayWhileTheReelsSpinUntilTheComponentIsDeinitialized()
        {
            var context = new LoadContext(null, null, new BaseReelsGame(null), new DefaultGraphicsSlotParams(),
                new ResponseWrapper(false), new SlotsGame(), null, null, null, null, null, null, null, null, null, null,
                null, new CancellationTokenSource(), new EventAggregator(), null);
            var environment = new MachineEnvironment(context, null, null, null, null, null, null, null);
            environment.ReelEngine = new ReelEngine(new Game(), null, null, null, new DefaultReelsConfig(Vector2D.Zero, Vector2D.Zero, Vector2D.Zero, 5, 3), null);
            var entities = environment.ReelEngine.EntitiesEngine;
            // The index is looked up once so that Has can test for the velocity component after
            // each update, however often the component removes it.
            var velocity = entities.GetComponentIndex(ComponentNames.Velocity);
            var component = new StickyIconComponent();
            component.SetGameEnvironment(environment);
            component.Initialize();
            var sticky = Icon(entities, true);
            var spinning = Icon(entities, false);

            // One 16 ms frame is enough for the component to act. The sticky icon has lost its
            // velocity and the plain one still has it.
            entities.Update(new GameTime(TimeSpan.Zero, TimeSpan.FromMilliseconds(16)));
            Assert.False(sticky.Has(velocity));
            Assert.True(spinning.Has(velocity));

            // Velocity is put back on the sticky icon after Deinitialize. If the component were
            // still hooked in, the next update would strip it again and the final assertion would
            // fail.
            component.Deinitialize();
            sticky.AddComponent(ComponentNames.Velocity, new Vector2D(0, 10));
            entities.Update(new GameTime(TimeSpan.Zero, TimeSpan.FromMilliseconds(16)));
            Assert.True(sticky.Has(velocity));
        }
    }
}
