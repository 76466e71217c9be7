/*
 * Checks that the watermark controller places the start game watermarks, and any later changes, at
 * cell positions inside one node under frame_holder. The reel engine's cell size sets each
 * position, and the start reels decide which cells get a watermark. The engine's set and remove
 * calls then update that same node.
 */
using System.Collections.Generic;
using System.Linq;
using Monosyne;
using Monosyne.Scene.V3;
using ReelsEngine;
using TelmeRia.Core;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Shared.Slot.EnvironmentComponents.Decorators;
using TelmeRia.Shared.Slot.Watermarks;
using TelmeRia.Slot.Scene;
using TelmeRia.Slot.Slot.Slot270;
using TelmeRia.Slot.Slot.Slot270.Configs;
using TelmeRia.Slot.Slot.Slot275.Watermark;
using Xunit;

namespace BrivaRix.Tests.Machines
{
    public class Slot275WatermarkTests
    {
        private sealed class SceneProvider : ISlotSceneProvider
        {
            public ContainerNode SlotScene { get; set; }
            public ContainerNode GameScene => null;
            public ContainerNode SoundScene => null;
        }

        private sealed class Responses : IStartGameResponseProvider
        {
            public SpinResponse Current => null;
            public SpinResponse Previous => null;
            public StartGameResponse Response { get; set; }
        }

        /// <summary>
        /// Gives no state node to any watermark.
        /// </summary>
        private sealed class States : IWatermarkStateProvider<Slot270WaterItem>
        {
            public AbstractNode GetWatermarkState(Slot270WaterItem info) => null;
        }

        [Fact]
        public void TheStartReelsWatermarksAndThoseSetLaterLieAtTheirCellsInTheHoldersRenderNode()
        {
            var game = new Game();
            var scene = new ControlNode(game) { Id = "slot", Blank = true };
            // Cells are 100 wide and 80 tall, on a three-by-three grid.
            var reelEngine = new ReelEngine(game, null, null, null, new DefaultReelsConfig(Vector2D.Zero, Vector2D.Zero, new Vector2D(100, 80), 3, 3), null);
            // Each inner list is one reel, read from top to bottom.
            var reels = new List<List<int>> { new List<int> { 1, 14, 2 }, new List<int> { 3, 4, 5 }, new List<int> { 6, 7, 15 } };
            var responses = new Responses { Response = new StartGameResponse { SpinResponse = new SpinResponse { ViewReels = reels } } };
            var controller = new WatermarkEngineController<Slot270WaterItem>(new Slot275WatermarkDataProvider(new Slot270WatermarkIconsConfig()),
                responses, new WatermarkRenderNodeFactory<Slot270WaterItem>(new States()), new SceneProvider { SlotScene = scene }, reelEngine, "frame_holder");

            controller.Initialize(true);
            // Exactly one watermark node must sit under the holder, or Single throws.
            var node = scene.FindById<ContainerNode>("frame_holder").Children.OfType<IWatermarkNode<Slot270WaterItem>>().Single();
            // The cells holding 14 and 15 produce these positions. Reel 0, row 1 gives (0, 1 ×
            // 80), and reel 2, row 2 gives (2 × 100, 2 × 80).
            Assert.Equal(new[] { new Vector2D(0, 80), new Vector2D(200, 160) }, node.DrawableWatermarks.Select(w => w.Position));

            // Points are given as reel then row, so (0,1) is the cell of the first watermark,
            // which now holds the value 5.
            controller.Engine.SetWonWatermark(new Point(0, 1), new Slot270WaterItem(5));
            controller.Engine.RemoveWatermark(new Point(2, 2));
            var watermark = Assert.Single(node.DrawableWatermarks);
            // One watermark is left, still at (0, 80), now carrying the new value 5.
            Assert.Equal((new Vector2D(0, 80), 5), (watermark.Position, watermark.Info.Value));
        }
    }
}
