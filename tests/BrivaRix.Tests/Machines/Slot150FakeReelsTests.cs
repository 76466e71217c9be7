/*
 * One test checks that Slot283's fake reels component updates its controller once when a spin
 * begins on a state machine started with a free-spins response. The other builds Slot150's slot
 * params and icon enumerator by name, draws 100 icons from each engine's random function, and
 * checks that a view showing a drawn icon only on that engine's reels makes that engine's mapping
 * active and no other.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;
using Slots.Common;
using TelmeRia.Core.BaseGame.GameStateMachine;
using TelmeRia.Core.BaseGame.GenericStateMachine;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Shared.Slot.FakeReels;
using TelmeRia.Slot.MultiEngine;
using TelmeRia.Slot.Slot.Slot283.FakeReels;
using Xunit;

namespace BrivaRix.Tests.Machines
{
    public class Slot150FakeReelsTests
    {
        private class Requests : ISpinRequestor<SpinResponse>
        {
            /// <summary>
            /// Each request answers with a response that carries free spins.
            /// </summary>
            public Task<SpinResponse> DoRequest() => Task.FromResult(new SpinResponse { FreeSpins = new FreeSpin() });
        }

        private class FakeReels : IFakeReelsController
        {
            /// <summary>
            /// Counts UpdateFakeReels calls.
            /// </summary>
            public int Updates;

            public void UpdateFakeReels() => Updates++;
        }

        [Fact]
        public void Slot283FakeReelsAreMadeAgainWhenASpinStarts()
        {
            var holder = new ResponseHolder<SpinResponse>();
            // The same holder goes to the state machine and to its core behavior.
            var machine = new GenericGameStateMachine<SpinResponse>(new SlotsGame().FramePulse, holder,
                new[] { new CoreGameStateMachineBehavior<SpinResponse>(new Requests(), holder) });
            var reels = new FakeReels();
            // Subscribed before DoStart and DoSpin, so the component is listening when the spin
            // begins.
            new Slot283FakeReelsComponent(machine, reels).Subscribe();
            machine.DoStart(new SpinResponse { FreeSpins = new FreeSpin() });

            machine.DoSpin();

            // One spin gives exactly one update.
            Assert.Equal(1, reels.Updates);
        }

        [Fact]
        public void EachEngineFakeReelsShowOnlyIconsThatMakeThatEngineAloneActive()
        {
            var assembly = typeof(MultiEngineSlotParams).Assembly;
            // The true argument lets Activator use a non-public parameterless constructor.
            var slotParams = (MultiEngineSlotParams) Activator.CreateInstance(assembly.GetType("TelmeRia.Slot.Slot.Slot150.Slot150SlotParams"), true);
            // PostConstruction runs before ReelMappings is read in the loop below.
            slotParams.PostConstruction();
            var enumerator = Activator.CreateInstance(assembly.GetType("TelmeRia.Slot.Slot.Slot150.Slot150IconEnumeratorComponent"), true);
            var randomFunc = enumerator.GetType().GetMethod("GetIconsRandomFunc", BindingFlags.Instance | BindingFlags.NonPublic);

            for (var engine = 0; engine < slotParams.ReelMappings.Count; engine++)
            {
                // The enumerator's non-public random function for this engine index, called 100
                // times below.
                var icons = (Func<int, int>) randomFunc.Invoke(enumerator, new object[] { engine });
                var bounds = slotParams.ReelMappings[engine].Bounds;
                foreach (var icon in Enumerable.Range(0, 100).Select(icons))
                {
                    // The 20 by 3 view with the icon on the engine's own reels and -1, no engine's, elsewhere.
                    var view = Enumerable.Range(0, 20).Select(reel => Enumerable.Repeat(
                        reel >= bounds.X && reel < bounds.X + bounds.Width ? icon : -1, 3).ToList()).ToList();
                    // Active must be true for the mapping whose index equals this engine's and
                    // false for each other mapping.
                    var engineIndex = engine;
                    Assert.All(Enumerable.Range(0, slotParams.ReelMappings.Count), other =>
                        Assert.Equal(other == engineIndex, slotParams.ReelMappings[other].IsActive(view, null, null)));
                }
            }
        }
    }
}
