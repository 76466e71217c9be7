/*
 * Runs Slot109BigVideoComponent through its lifecycle on a near-empty LoadContext: running before
 * build, building with a spin awaiter, playing, resetting and destroying. The test expects the
 * spin awaiter to stay pending until the built animation has played. Free spins state should turn
 * on only after that play and turn off again after reset and destroy.
 */
using System.Threading;
using System.Threading.Tasks;
using Monosyne.Scene.V3;
using Slots.Common;
using TelmeRia.Core;
using TelmeRia.Core.BaseGame;
using TelmeRia.Shared.Slot.EnvironmentComponents;
using TelmeRia.Slot;
using TelmeRia.Slot.Slot.Slot109;
using TelmeRia.Slot.SlotCommon;
using Xunit;

#pragma warning disable CS0618 // Awaiter, LoadContext and MachineEnvironment are obsolete in the parts, and still what they run on.

namespace BrivaRix.Tests.Machines
{
    public class Slot109BigVideoComponentTests
    {
        [Fact]
        public async Task BuiltBigZeusHoldsTheSpinUntilPlayedThenStaysInFreeSpinsUntilReset()
        {
            var game = new SlotsGame();
            // Most context slots are null; only the containers, game, params, response wrapper,
            // cancellation source and event aggregator are given.
            var context = new LoadContext(new ContainerNode(game) { Blank = true }, null, new BaseReelsGame(null), new DefaultGraphicsSlotParams(),
                new ResponseWrapper(false), game, null, null, null, null, null, null, null, null,
                new ContainerNode(game) { Blank = true }, null, null, new CancellationTokenSource(), new EventAggregator(), null);
            var bigVideo = new Slot109BigVideoComponent();
            bigVideo.Initialize(new MachineEnvironment(context, null, null, null, null, null, null, null));

            // Running before BuildAnimation is expected to do nothing that enters free spins.
            await bigVideo.RunAnimationAsync();
            Assert.False(bigVideo.IsFreeSpinsState);

            var spin = new Awaiter<bool>(false);
            // The reference is taken before the awaiter is handed to BuildAnimation, and the
            // assert below expects it to stay uncompleted after building.
            spin.AddRef();
            bigVideo.BuildAnimation(spin);
            Assert.True(bigVideo.IsLoaded);
            Assert.False(spin.Task.IsCompleted);

            await bigVideo.RunAnimationAsync();
            // Only playing the built animation is expected to complete the held spin.
            Assert.True(spin.Task.IsCompleted);
            Assert.True(bigVideo.IsFreeSpinsState);

            await bigVideo.ResetAnimationAsync();
            bigVideo.DestroyAnimation();
            // After reset and destroy, both flags must be back to false.
            Assert.False(bigVideo.IsFreeSpinsState);
            Assert.False(bigVideo.IsLoaded);
        }
    }
}
