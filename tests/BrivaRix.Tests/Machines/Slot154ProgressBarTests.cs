/*
 * Builds a scene whose progress_bar_holder has level_0, level_1 and level_3, then checks that
 * Slot154ProgressBarItem finds level 1 but not level 3. The missing level_2 ends the levels it
 * takes.
 */
using Monosyne;
using Monosyne.Scene.V3;
using TelmeRia.Slot.Slot.Slot154.BreakingTiles;
using Xunit;

namespace BrivaRix.Tests.Machines
{
    public class Slot154ProgressBarTests
    {
        [Fact]
        public void LevelsAreTakenInOrderUntilTheFirstMissingIndex()
        {
            var game = new Game();
            var scene = new ContainerNode(game);
            var holder = new ContainerNode(game) { Id = "progress_bar_holder" };
            scene.AddChild(holder);
            foreach (var id in new[] { "level_0", "level_1", "level_3" })
                holder.AddChild(new ContainerNode(game) { Id = id });

            var bar = new Slot154ProgressBarItem();
            bar.Initialize(scene, null);

            Assert.NotNull(bar.GetLevel(1));
            Assert.Null(bar.GetLevel(3));
        }
    }
}
