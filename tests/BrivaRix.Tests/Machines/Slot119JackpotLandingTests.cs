/*
 * Creates the Slot119 jackpot landing animator by name on a five-reel, three-row engine whose view
 * has icon 29 on reels 0, 1 and 2. It runs ProcessResponse with an empty current response and a
 * null second response, then expects IsLandingAllowedForReel to return true for each of reels 0 to
 * 4.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using Monosyne;
using ReelsEngine;
using ReelsEngine.V2ToV3Migration;
using TelmeRia.Core;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Slot.Slot.Slot119;
using Xunit;

namespace BrivaRix.Tests.Machines
{
    public class Slot119JackpotLandingTests
    {
        private const BindingFlags Any = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;

        [Fact]
        public void JackpotIconsOnTheFirstTwoReelsLetTheLaterReelsLand()
        {
            var engine = new ReelEngine(new Game(), null, null, null, new DefaultReelsConfig(Vector2D.Zero, Vector2D.Zero, Vector2D.Zero, 5, 3), null);
            var view = new List<List<int>>
            {
                new List<int> { 3, 29, 4 }, new List<int> { 29, 5, 6 }, new List<int> { 7, 8, 29 },
                new List<int> { 3, 4, 5 }, new List<int> { 6, 7, 8 }
            };
            var type = typeof(Slot119Helper).Assembly.GetType("TelmeRia.Slot.Slot.Slot119.Jackpot.Slot119JackpotLandingAnimator");
            // The view is passed as a function, so the animator reads the list built above
            // whenever it calls it, and not a copy taken at construction.
            var animator = Activator.CreateInstance(type, Any, null,
                new object[] { engine, 0, 0, (Func<List<List<int>>>) (() => view), false, new[] { 28, 29 } }, null);

            type.GetMethod("ProcessResponse", new[] { typeof(SpinResponse), typeof(SpinResponse) }).Invoke(animator, new object[] { new SpinResponse(), null });

            var allowed = type.GetMethod("IsLandingAllowedForReel", Any);
            // Each reel index from 0 to 4 is checked on its own, and the assertion names the first
            // one that returns false.
            Assert.All(new[] { 0, 1, 2, 3, 4 }, reel => Assert.True((bool) allowed.Invoke(animator, new object[] { reel })));
        }
    }
}
