/*
 * Checks a free-fall symbol across three entity systems. It falls until parked above the reels,
 * takes the win symbol when its fall starts, and lands back in its row. Movement, parking and
 * falling are registered with rising update orders, so each frame moves the symbol first, then
 * parks it, then advances a fall. The symbol's reel and row index the cache and the win symbol, so
 * a landing must put the entity into the cache slot for that pair.
 */
using System;
using System.Collections.Generic;
using Monosyne;
using Monosyne.Entities;
using ReelsEngine;
using ReelsEngine.EntityTools;
using ReelsEngine.Systems;
using TelmeRia.Shared.Slot.SlotCommon.Slot57;
using Xunit;

namespace BrivaRix.Tests.Reels
{
    public class FreeFallSystemsTests
    {
        /// <summary>
        /// Each update advances a 16 ms frame.
        /// </summary>
        private static readonly GameTime Frame = new GameTime(TimeSpan.Zero, TimeSpan.FromMilliseconds(16));

        [Fact]
        public void SymbolFallsOutParksAboveTheReelAndLandsInItsRowShowingTheWinSymbol()
        {
            var engine = new Monosyne.Entities.Engine(new Game(), 25);
            // A 500 by 300 area with 100 by 100 cells, 5 reels and 3 rows; the test expects the
            // wrapping config to report 3 lines.
            var config = new Slot57InternalReelsConfig(
                new DefaultReelsConfig(Vector2D.Zero, new Vector2D(500, 300), new Vector2D(100, 100), 5, 3));
            var components = new EntityComponentCollection(engine);
            var enumerator = new DefaultIconEnumerator(5, 3);
            enumerator.SetSpinedReels(new List<List<int>> { new List<int> { 0, 0, 0, 0, 0 } });
            var cache = new DefaultEntityCache(5);
            new MovementSystem(engine, config, components) { UpdateOrder = 600 }.Register();
            // Parks a symbol at Y -300, the value asserted below once the velocity has been
            // removed.
            var parking = new AfterAccelerationSystem(engine, config, -300) { UpdateOrder = 650 };
            parking.Register();
            var falling = new EntityFallSystem(engine, config, enumerator, cache, components) { UpdateOrder = 660 };
            falling.Register();
            Entity landed = null;
            falling.Landed += entity => landed = entity;

            // Created at reel 1, row 2 and position (100, 200); that reel and row later address
            // the win symbol and the cache.
            var symbol = new EntityFactory(engine, components, config, config, enumerator).CreateAndInitialize(1, 2, new Vector2D(100, 200), 4, 0);
            // A downward velocity of 60 starts the fall out of the reel.
            symbol.Add(components.Velocity, new Vector2D(0, 60));
            for (var i = 0; i < 3; i++) engine.Update(Frame);

            Assert.Equal(3, config.LineCount);
            Assert.False(symbol.Has(components.Velocity.ComponentIndex));
            Assert.Equal(-300, symbol.Get(components.Position).Y);

            // The win symbol for reel 1, row 2 is set to 7 before the fall, and Fall applies it at
            // once.
            enumerator.SetWinIndex(1, 2, 7);
            // Starts from the parking system's end Y toward row 2.
            falling.Fall(symbol, 2, parking.EndY, 100);
            Assert.Equal(7, symbol.Get(components.DrawableIndex));
            // Stops as soon as the Landed event fires, with a limit of 10 frames.
            for (var i = 0; i < 10 && landed == null; i++) engine.Update(Frame);

            Assert.Same(symbol, landed);
            Assert.Same(symbol, cache[1, 2]);
            // The symbol lands at Y 200, where it was created for row 2, with its line index set
            // to 2.
            Assert.Equal(200, symbol.Get(components.Position).Y);
            Assert.Equal(2, symbol.Get(components.LineIndex));
        }
    }
}
