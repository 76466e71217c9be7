/*
 * Steps an engine strip action through frames of 40 ms and records the frame on which each
 * engine's action begins. The strip has engine 0 in the first group and engines 1 and 2 in the
 * second, with 100 ms between groups and 50 ms per engine. The asserts check the order in which
 * the engines begin, the frame of the second group, and the frame count when the action is done.
 */
using System.Collections.Generic;
using Monosyne.Actions;
using Monosyne.Actions.Interval;
using TelmeRia.Slot.MultiEngine;
using Xunit;

namespace BrivaRix.Tests.MultiEngine
{
    public class MultiEngineUtilsTests
    {
        [Fact]
        public void EachStripOfEnginesBeginsOneDelayAfterTheStripBeforeIt()
        {
            var begun = new List<(int Engine, int Frame)>();
            var frame = 0;
            var strip = new List<List<int>> { new List<int> { 0 }, new List<int> { 1, 2 } };

            var action = MultiEngineUtils.CreateSlotEngineStripAction(strip, 100,
                i => new SequenceInterval(new FuncIntervalAction(() => begun.Add((i, frame))), new DelayAction(50)));
            action.Begin();
            // At most 10 frames, so the loop also ends if the action never finishes.
            while (!action.IsDone && frame < 10)
            {
                frame++;
                action.Step(40);
            }

            // Frames of 40 ms: the second strip begins on the frame that passes 100 ms, and the whole
            // ends when its engines' 50 ms are over.
            Assert.Equal(new[] { 0, 1, 2 }, begun.ConvertAll(b => b.Engine));
            Assert.True(begun[0].Frame < 3);
            // Frame 3 ends at 120 ms, the first frame that passes 100 ms, so both engines of the
            // second group begin on it.
            Assert.Equal(3, begun[1].Frame);
            Assert.Equal(3, begun[2].Frame);
            Assert.Equal(5, frame);
        }
    }
}
