/*
 * Drives Slot175IconEnumerator through IIconMovingEnumerator, reaching its SetNudgingDirection by
 * reflection. Two reels use win tapes 2, 3, 4, with lines mapped to ids 10, 9, 8 and 20, 19, 18.
 * Reel 0 nudges in direction 1 with extra icon 9, which it yields at id 11, one past its highest
 * id. Reel 1 nudges in direction -1 with extra icon 11, yielded at id 17, one below its lowest.
 * Ids inside the window give win tape icons, and other ids give values from the spun reels.
 * Turning nudging off on reel 0 leaves reel 1's nudge in place.
 */
using System;
using System.Collections.Generic;
using TelmeRia.Slot.Slot.Slot124;
using Xunit;

namespace BrivaRix.Tests.Machines
{
    public class Slot175IconEnumeratorTests
    {
        [Fact]
        public void ANudgedReelYieldsItsExtraIconJustPastTheWindowInTheNudgeDirection()
        {
            var type = typeof(IIconMovingEnumerator).Assembly.GetType("TelmeRia.Slot.Slot.Slot175.Slot175IconEnumerator");
            var enumerator = (IIconMovingEnumerator) Activator.CreateInstance(type, 5, 3);
            Action<int, int, int> setNudgingDirection = (reel, direction, icon) =>
                type.GetMethod("SetNudgingDirection").Invoke(enumerator, new object[] { reel, direction, icon });
            enumerator.SetSpinedReels(new List<List<int>>
            {
                new List<int> { 5, 5, 5, 5, 5 },
                new List<int> { 6, 6, 6, 6, 6 },
                new List<int> { 7, 7, 7, 7, 7 }
            });
            enumerator.SetWinTapes(0, new[] { 2, 3, 4 });
            enumerator.SetWinTapes(1, new[] { 2, 3, 4 });

            // Enumeration ids fall line by line: line 0 holds the highest.
            setNudgingDirection(0, 1, 9);
            enumerator.SetMappedWinIndex(0, 0, 10);
            enumerator.SetMappedWinIndex(0, 1, 9);
            enumerator.SetMappedWinIndex(0, 2, 8);
            setNudgingDirection(1, -1, 11);
            enumerator.SetMappedWinIndex(1, 0, 20);
            enumerator.SetMappedWinIndex(1, 1, 19);
            enumerator.SetMappedWinIndex(1, 2, 18);

            Assert.Equal(9, enumerator.GetNext(0, 11));
            Assert.Equal(2, enumerator.GetNext(0, 10));
            Assert.Equal(4, enumerator.GetNext(0, 8));
            Assert.Equal(11, enumerator.GetNext(1, 17));
            Assert.Equal(6, enumerator.GetNext(1, 16));

            enumerator.SetNudgingActive(0, false);
            Assert.Equal(7, enumerator.GetNext(0, 11));
            Assert.Equal(11, enumerator.GetNext(1, 17));
        }
    }
}
