/*
 * Builds a scene with two icon holders, each marked by a start and an end node. It then checks the
 * symbol size and offset that the param set derives from each holder for its engine.
 */
using System.Collections.Generic;
using Monosyne;
using Monosyne.Scene.V3;
using ReelsEngine;
using TelmeRia.Slot.MultiEngine;
using TelmeRia.Slot.SlotCommon;
using Xunit;

namespace BrivaRix.Tests.Slot
{
    public class MultiEngineSlotParamsTests
    {
        /// <summary>
        /// A 5x3 regular engine with a three-row super symbol, and one 5x1 respin row, 10 apart in the scene.
        /// </summary>
        private class Params : MultiEngineWithAnimEngineSlotParams
        {
            public Params() : base(-1, -1, -1)
            {
            }

            protected override float DistanceBetweenIcons => 10f;

            protected override Size ViewReelsSize => new Size(5, 3);

            protected override void DefineSlotParams()
            {
                Params.Add(new DefaultGraphicsSlotParams
                {
                    ReelCount = 5, LineCount = 3, SuperSymbols = new List<Symbol> { new Symbol(14, 3, 1) },
                    ResourceConvention = new MultiEngineResourceNameConvention()
                });
                Params.Add(new DefaultGraphicsSlotParams
                {
                    ReelCount = 5, LineCount = 1, ResourceConvention = new MultiEngineResourceNameConvention()
                });
            }

            protected override void DefineMapReels()
            {
            }
        }

        /// <summary>
        /// Names the holder by engine index and places its slot_start and slot_end markers; only
        /// the end marker gets a bounding rect, whose size the test varies per engine.
        /// </summary>
        private static ContainerNode Holder(Game game, int index, Vector2D start, Vector2D end, Size endSize)
        {
            var holder = new ContainerNode(game) { Id = $"icons_holder_{index}" };
            var first = new ContainerNode(game) { Id = "slot_start" };
            first.TransformModel.Position = start;
            var last = new ContainerNode(game) { Id = "slot_end", BoundingRect = new Rectangle(endSize) };
            last.TransformModel.Position = end;
            holder.AddChild(first);
            holder.AddChild(last);
            return holder;
        }

        [Fact]
        public void TallSymbolsShiftTheirEngineUpAndARowEngineStepsByItsCellAndTheGap()
        {
            var game = new Game();
            var scene = new ContainerNode(game);
            scene.AddChild(Holder(game, 0, new Vector2D(0, 0), new Vector2D(400, 200), new Size(100, 100)));
            scene.AddChild(Holder(game, 1, new Vector2D(0, 0), new Vector2D(400, 0), new Size(100, 90)));
            var slotParams = new Params();
            // Called before CreateReelConfig so that the engine params defined above are in place.
            slotParams.PostConstruction();

            slotParams.CreateReelConfig(scene);

            var regular = slotParams.MultiReelConfigs[0];
            // x spans 0 to 400 over 5 reels, so 400 / 4 = 100, and y spans 0 to 200 over 3 rows,
            // so 200 / 2 = 100.
            Assert.Equal(new Vector2D(100, 100), regular.SymbolSize);
            // The regular engine moves up by 200, which is the super symbol's three rows less one,
            // times the step: 2 × 100.
            Assert.Equal(new Vector2D(0, -200), regular.Offset);
            var row = slotParams.MultiReelConfigs[1];
            // With a single row, y has no span, so the cell height 90 plus the gap of 10 gives
            // 100, while x still steps by 100.
            Assert.Equal(new Vector2D(100, 100), row.SymbolSize);
            Assert.Equal(new Vector2D(0, 0), row.Offset);
        }
    }
}
