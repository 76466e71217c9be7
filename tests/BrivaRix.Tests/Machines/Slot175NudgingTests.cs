/*
 * Builds a Slot175SlotStopAction by reflection from a five-reel, three-row view and two respin
 * responses, then reads the icons each single-reel stop action was given. Reel 0 was sticky in
 * both responses and keeps its icons. Reel 1 became sticky only now and must get three icons moved
 * one row. The result is either 13 on top with 5 in the middle, or 13 at the bottom with 4 in the
 * middle; the assert accepts both directions. The view list passed in must stay 4, 14, 5.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using Monosyne;
using ReelsEngine;
using ReelsEngine.V2ToV3Migration;
using Slots.Common;
using TelmeRia.Core;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Core.Sounds;
using TelmeRia.Shared.Slot.Config.NRE;
using TelmeRia.Slot.Actions.Stop;
using Xunit;

namespace BrivaRix.Tests.Machines
{
    public class Slot175NudgingTests
    {
        private const BindingFlags Any = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;

        [Fact]
        public void OnlyAReelThatTurnsStickyDuringRespinsIsNudgedByOneIcon()
        {
            var assembly = typeof(SingleReelStopAction).Assembly;
            var generator = Activator.CreateInstance(assembly.GetType("TelmeRia.Slot.Slot.Slot175.Slot175NudgingGenerator"), Any, null,
                new object[] { new EventAggregator() }, null);
            var engine = new ReelEngine(new Game(), null, null, null, new DefaultReelsConfig(Vector2D.Zero, Vector2D.Zero, Vector2D.Zero, 5, 3), null);
            var view = new List<List<int>>
            {
                new List<int> { 2, 13, 3 }, new List<int> { 4, 14, 5 }, new List<int> { 2, 3, 4 },
                new List<int> { 2, 3, 4 }, new List<int> { 2, 3, 4 }
            };
            // Reel 0 was sticky already; index 6 (line 1 of reel 1) turns sticky now.
            var previous = new SpinResponse { ReSpinCount = 2, StickyIndexes = new List<int> { 5 } };
            var current = new SpinResponse { ReSpinCount = 1, StickyIndexes = new List<int> { 5, 6 } };
            var type = assembly.GetType("TelmeRia.Slot.Slot.Slot175.Animations.Slot175SlotStopAction");
            var stop = Activator.CreateInstance(type, Any, null, new object[]
            {
                engine, view, new ReelsSpinConfig(), new ReelsAnticipationConfig { AnticipationIcons = new int[0] },
                new DefaultReelSoundModel(null, null, null, new List<ISoundPlayerWrapper>(), null), null, current, previous, generator
            }, null);

            IList<int> IconsOf(int reel)
            {
                // ReelStopParams with delay 0; IconsOf returns the _iconsOnReel list the created
                // action holds.
                var action = type.GetMethod("CreateReelStopAction", Any).Invoke(stop, new object[] { reel, new ReelStopParams(0, false, false, null) });
                return (IList<int>)typeof(SingleReelStopAction).GetField("_iconsOnReel", Any).GetValue(action);
            }

            Assert.Equal(new[] { 2, 13, 3 }, IconsOf(0));
            // The free-spin icon on the respin line is shown as the respin icon, one row off.
            var nudged = IconsOf(1);
            Assert.Equal(3, nudged.Count);
            Assert.True(nudged[0] == 13 && nudged[1] == 5 || nudged[2] == 13 && nudged[1] == 4);
            Assert.Equal(new[] { 4, 14, 5 }, view[1]);
        }
    }
}
