/*
 * Exercises reel engine extensions on a 5 × 3 engine with 100 × 80 cells. It creates sticky wild
 * and substitute icon entities, finds and removes them by cell and drawable, and force-updates the
 * stopped icons.
 */
using System.Collections.Generic;
using Monosyne;
using Monosyne.Entities;
using ReelsEngine;
using ReelsEngine.Components;
using TelmeRia.Core;
using TelmeRia.Shared.Slot.ReelEngineInfra;
using TelmeRia.Shared.Slot.ReelEngineInfra.Systems;
using Xunit;

namespace BrivaRix.Tests.Slot
{
    public class ReelEngineExtensionsTests
    {
        private static ReelEngine Engine() =>
            new ReelEngine(new Game(), null, null, null, new DefaultReelsConfig(Vector2D.Zero, Vector2D.Zero, new Vector2D(100, 80), 5, 3), null);

        [Fact]
        public void StickyIconsStandAtTheirCellAndAreFoundAndRemovedByCellAndDrawable()
        {
            var engine = Engine();
            var entities = engine.EntitiesEngine;
            var wild = engine.CreateStickyWildIconEntity(2, 1, 32);
            var other = engine.CreateStickyWildIconEntity(2, 1, 7);

            // Reel 2 and row 1 give x = 2 × 100 = 200 and y = 1 × 80 = 80.
            Assert.Equal(new Vector2D(200, 80), wild.Get<Vector2D>(entities.GetComponentIndex(ComponentNames.Position)));
            Assert.Same(wild, engine.GetStickyIconEntity(2, 1, 32));
            // Swapping the cell to reel 1, row 2 finds nothing.
            Assert.Null(engine.GetStickyIconEntity(1, 2));

            // This entities call takes the same cell as 1, 2, the other order from the engine
            // calls, and with drawable 32 it removes only the wild.
            entities.RemoveStickyWildEntity(1, 2, 32);
            Assert.False(wild.IsRegistered);
            // Without a drawable, the lookup returns the icon still left at that cell.
            Assert.Same(other, engine.GetStickyIconEntity(2, 1));

            entities.RemoveAllStickyIconEntities();
            Assert.Empty(entities.GetStickyEntities().Array);
        }

        [Fact]
        public void ASubstituteIsNoStickyIconAndGoesWithTheSubstituteMarkers()
        {
            var engine = Engine();
            var entities = engine.EntitiesEngine;
            var substitute = engine.SubstituteEntity(0, 2, 5, 9);

            Assert.Equal(9, substitute.Get<int>(entities.GetComponentIndex(ComponentNames.DrawableIndex)));
            // A substitute at that cell is not found as a sticky icon.
            Assert.Null(engine.GetStickyIconEntity(0, 2));

            entities.RemoveEntitiesByFilter(SubstituteSystem.SubstituteMarker);
            Assert.False(substitute.IsRegistered);
        }

        [Fact]
        public void ForceUpdateShowsEachLinesIconsInThatLinesStoppedCells()
        {
            var enumerator = new DefaultIconEnumerator(3, 2);
            enumerator.SetInitialReels(new List<List<int>>());
            enumerator.SetSpinedReels(new List<List<int>>());
            // Sets up 3 reels of 2 lines spanning 300 × 160 with 100 × 80 cells, and the
            // enumerator is given empty reels before the engine initializes with it.
            var engine = new ReelEngine(new Game(), null, null, null, new DefaultReelsConfig(Vector2D.Zero, new Vector2D(300, 160), new Vector2D(100, 80), 3, 2), enumerator).Initialize();

            engine.ForceUpdate(new List<List<int>> { new List<int> { 1, 2, 3 }, new List<int> { 4, 5, 6 } });

            Assert.Equal((2, 4, 6), (engine.GetStopedIconIndex(1, 0), engine.GetStopedIconIndex(0, 1), engine.GetStopedIconIndex(2, 1)));
        }
    }
}
