/*
 * Tests the egg tetris and its controller together. A real EggTetris receives spin columns, and
 * the controller, built by reflection, reacts to its changes. A proxy logs every call the
 * controller makes on its animator as text. The asserts compare that log, so the order of calls
 * and the way each call's arguments print both matter.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Slot.Slot.Slot218.DataProvider;
using TelmeRia.Slot.Slot.Slot218.EggTetris;
using TelmeRia.Slot.Slot.Slot218.IconsPriceProvider;
using TelmeRia.Slot.Slot.Slot218.Progressive;
using Xunit;

namespace BrivaRix.Tests.Machines
{
    public class Slot218TetrisTests
    {
        /// <summary>What the controller asks its tetris animator, by method and arguments.</summary>
        public class Recorder : DispatchProxy
        {
            /// <summary>
            /// Holds one entry per animator call, in call order. Bool arguments print as True or
            /// False and enum arguments print by name, which is why the expected strings look the
            /// way they do.
            /// </summary>
            public List<string> Calls = new List<string>();

            protected override object Invoke(MethodInfo method, object[] args)
            {
                Calls.Add($"{method.Name}({string.Join(", ", args)})");
                // Methods that return Task get a finished task, so the controller's awaits
                // continue at once. Every other return type gets null.
                return method.ReturnType == typeof(Task) ? Task.CompletedTask : null;
            }
        }

        /// <summary>
        /// Serves both as the icon value source and as the response source the controller is given.
        /// Only IconValues holds data, so every price the controller reports comes from this table.
        /// </summary>
        private class Values : IIconsValueProvider, ISlot218ResponseProvider
        {
            public event Action OnValuesChanged;
            public IReadOnlyDictionary<int, long> IconValues { get; } = new Dictionary<int, long> { { 15, 10 }, { 16, 20 }, { 33, 500 } };
            public IReadOnlyDictionary<int, int> EggsPaytable => null;
            public Slot218Response Current => null;
            public Slot218Response Previous => null;
        }

        /// <summary>
        /// The tetris takes the eggs alone; a full row burns: the white egg pays nothing, each golden egg its value, and
        /// the top golden egg is the mega jackpot, shown before it burns.
        /// </summary>
        [Fact]
        public async Task AFullRowOfEggsBurnsGoldenEggsForTheirValueAndTheJackpotEggShowsItsJackpot()
        {
            var assembly = typeof(EggTetris).Assembly;
            // The egg ids are read from a static field found by name, so the tetris accepts the
            // same eggs the game uses.
            var eggs = (IReadOnlyList<int>) assembly.GetType("TelmeRia.Slot.Slot.Slot218.Slot218Constants").GetField("AllEggsIconIds").GetValue(null);
            // The grid is five columns wide and one row tall, so a single full row is enough to
            // burn.
            var tetris = new EggTetris(5, 1, eggs);
            var animatorType = assembly.GetType("TelmeRia.Slot.Slot.Slot218.ITetrisAnimator");
            var animator = (Recorder) DispatchProxy.Create(animatorType, typeof(Recorder));
            var values = new Values();
            // The controller is never stored, and the test sees it only through the recorder it
            // was given. The same Values object fills two constructor slots, one for each
            // interface it implements.
            Activator.CreateInstance(assembly.GetType("TelmeRia.Slot.Slot.Slot218.Slot218TetrisController"), BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic,
                null, new object[] { animator, tetris, values, null, values }, null);

            // Column 0 holds 3, which is not an egg, so the row stays incomplete and nothing burns
            // yet.
            await tetris.ProcessResponseAsync(new[] { new[] { 3 }, new[] { 14 }, new[] { 15 }, new[] { 33 }, new[] { 16 } });
            Assert.DoesNotContain(animator.Calls, c => c.StartsWith("Burn"));
            await tetris.ProcessResponseAsync(new[] { new[] { 14 }, new[] { 14 }, new[] { 15 }, new[] { 33 }, new[] { 16 } });

            // White eggs add nothing, so the golden eggs' fourth argument runs 10, then 10 + 500 =
            // 510, then 510 + 20 = 530. The jackpot popup comes just before the egg that carries
            // it burns.
            Assert.Equal(new[]
            {
                "BurnWhiteEggAsync(0, 14)",
                "BurnWhiteEggAsync(1, 14)",
                "BurnGoldenEggAsync(2, 15, 10, 10, False)",
                "ShowJackpotPopupAsync(500, Mega, 1, True)",
                "BurnGoldenEggAsync(3, 33, 500, 510, True)",
                "BurnGoldenEggAsync(4, 16, 20, 530, False)",
            }, animator.Calls.Where(c => c.StartsWith("Burn") || c.StartsWith("Show")));
        }
    }
}
