/*
 * Calls the non-public GetBonusIcons of CustomBonusActionPlanBuilder through reflection. Both the
 * builder type and JekyllsJackpotGraphicsSlotParams are found by name in the assembly that holds
 * GameFeatureManager. The test checks that a position counts only if a win line covers it and the
 * icon there is in BonusIconsList, and that it counts only once.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using Monosyne;
using ReelsEngine;
using TelmeRia.Core;
using TelmeRia.Core.ReelNetAPI;
using Xunit;

namespace BrivaRix.Tests.SlotCommon
{
    public class CustomBonusActionPlanBuilderTests
    {
        [Fact]
        public void BonusIconsAreTheWinLinesPositionsHoldingOneOfTheSlotParamsBonusIconsEachOnce()
        {
            var assembly = typeof(global::TelmeRia.Shared.Managers.GameFeatureManager).Assembly;
            var slotParams = Activator.CreateInstance(assembly.GetType("TelmeRia.Slot.Slot.Slot77.JekyllsJackpotGraphicsSlotParams"), true);
            // The list holds icon 6 alone, so only positions showing 6 qualify.
            slotParams.GetType().GetProperty("BonusIconsList").SetValue(slotParams, new List<int> { 6 });
            var engine = new ReelEngine(new Game(), null, null, null, new DefaultReelsConfig(Vector2D.Zero, Vector2D.Zero, Vector2D.Zero, 3, 3), null);
            // The constructor takes ten arguments, and only the engine and the slot params are
            // given. The binding flags let Activator reach a non-public constructor.
            var builder = Activator.CreateInstance(assembly.GetType("TelmeRia.Slot.SlotCommon.CustomBonusActionPlanBuilder"),
                BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null,
                new object[] { engine, null, null, null, null, null, null, null, null, slotParams }, null);

            // reels by column: position p is reel p % 3, line p / 3
            var viewReels = new List<List<int>> { new List<int> { 6, 1, 2 }, new List<int> { 3, 6, 4 }, new List<int> { 5, 5, 5 } };
            var winLines = new List<Line>
            {
                new Line { LineIndex = 1, IconsIndexes = new List<int> { 0, 4, 2 } },
                new Line { LineIndex = 2, IconsIndexes = new List<int> { 0, 7 } }
            };

            var icons = builder.GetType().GetMethod("GetBonusIcons", BindingFlags.Instance | BindingFlags.NonPublic)
                .Invoke(builder, new object[] { winLines, viewReels });

            Assert.Equal(new List<int> { 0, 4 }, icons);
        }
    }
}
