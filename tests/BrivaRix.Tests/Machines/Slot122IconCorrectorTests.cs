/*
 * Calls Slot122IconCorrector's non-public RemoveLongIconsFromFeatureReel through reflection on
 * reels that start with a wild, and checks that the icons below the wilds of reels 0 and 1 are
 * replaced. The type, field and method are found by string names, so renaming any of them fails
 * only at run time.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using TelmeRia.Slot.EnvironmentComponents;
using Xunit;

namespace BrivaRix.Tests.Machines
{
    public class Slot122IconCorrectorTests
    {
        /// <summary>
        /// Instance | NonPublic is enough to reach the private _wildIcons field and the private
        /// method.
        /// </summary>
        private const BindingFlags Any = BindingFlags.Instance | BindingFlags.NonPublic;

        [Fact]
        public void ATallIconCutByAWildReelGivesWayToPlainIcons()
        {
            var type = typeof(EnvironmentComponent).Assembly.GetType("TelmeRia.Slot.Slot.Slot122.Slot122IconCorrector");
            var corrector = Activator.CreateInstance(type);
            // The field is set directly, so only 2 and 25 count as wild here, with no other setup.
            type.GetField("_wildIcons", Any).SetValue(corrector, new List<int> { 2, 25 });
            // Reels 0 and 1 start with a wild above three repeats of one icon. Reel 2 has no wild.
            // Reel 3 starts with a wild above distinct icons.
            var reels = new List<List<int>>
            {
                new List<int> { 2, 3, 3, 3 },
                new List<int> { 25, 28, 28, 28 },
                new List<int> { 5, 3, 3, 3 },
                new List<int> { 2, 6, 7, 8 }
            };

            // The list is changed in place, so the asserts read the same reels object.
            type.GetMethod("RemoveLongIconsFromFeatureReel", Any).Invoke(corrector, new object[] { reels });

            var special = new[] { 1, 2, 3, 4, 13, 25, 26, 28 };
            Assert.Equal(2, reels[0][0]);
            Assert.Equal(25, reels[1][0]);
            // Below the top wild of reels 0 and 1, none of the listed special ids may remain.
            Assert.DoesNotContain(reels[0].Skip(1).Concat(reels[1].Skip(1)), special.Contains);
            // Reels 2 and 3 must come back unchanged.
            Assert.Equal(new[] { 5, 3, 3, 3 }, reels[2]);
            Assert.Equal(new[] { 2, 6, 7, 8 }, reels[3]);
        }
    }
}
