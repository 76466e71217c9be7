/*
 * Builds a Slot134 slot stop action by reflection over a config that sets the jackpot anticipation
 * reel stop delay to 900 and the after-stop delay to 300. It then reads the stop delay stored in
 * the single-reel stop action made for each reel, and the last child of the built sequence. The
 * view has icon 13 on reels 0 and 2. The asserts require reel 1, which follows a reel holding 13,
 * to wait 900 instead of the 100 passed in. Reel 2, which follows reel 1 without 13, keeps 100,
 * and the sequence must end on a 300 ms empty interval.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Monosyne;
using Monosyne.Actions.Interval;
using Newtonsoft.Json.Linq;
using ReelsEngine;
using ReelsEngine.V2ToV3Migration;
using TelmeRia.Core;
using TelmeRia.Core.Sounds;
using TelmeRia.Shared.Slot.Config.NRE;
using TelmeRia.Slot.Actions.Stop;
using TelmeRia.Slot.Slot.Slot134;
using TelmeRia.Slot.Slot.Slot134.Jackpot;
using Xunit;

namespace BrivaRix.Tests.Machines
{
    public class Slot134StopActionTests
    {
        /// <summary>
        /// Covers public and non-public instance members, since the stop action's constructor,
        /// CreateReelStopAction, Build and _stopDelay are all reached by reflection.
        /// </summary>
        private const BindingFlags Any = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;

        [Fact]
        public void AReelAfterAJackpotReelWaitsTheJackpotDelayAndAJackpotOnTheLastReelHoldsTheStop()
        {
            var config = new Slot134Config();
            config.Load(JObject.Parse("{\"jackpotAnticipationReelStopDelay\": 900, \"slotAfterStopDelay\": 300}"));
            var engine = new ReelEngine(new Game(), null, null, null, new DefaultReelsConfig(Vector2D.Zero, Vector2D.Zero, Vector2D.Zero, 3, 3), null);
            var view = new List<List<int>> { new List<int> { 1, 13, 2 }, new List<int> { 3, 4, 5 }, new List<int> { 6, 7, 13 } };
            var type = typeof(Slot134Config).Assembly.GetType("TelmeRia.Slot.Slot.Slot134.Animation.Slot134SlotStopAction");
            var stop = Activator.CreateInstance(type, Any, null, new object[]
            {
                engine, view, new ReelsSpinConfig { SpinStopDelay = 100 }, new ReelsAnticipationConfig { AnticipationIcons = new int[0] },
                new DefaultReelSoundModel(null, null, null, new List<ISoundPlayerWrapper>(), null), null, config, new Slot134JackpotHelper()
            }, null);

            int DelayOf(int reel)
            {
                // 100 is the base delay passed to every reel; DelayOf returns the _stopDelay the
                // created action kept after the reel rules were applied.
                var action = type.GetMethod("CreateReelStopAction", Any).Invoke(stop, new object[] { reel, new ReelStopParams(100, false, false, null) });
                return (int)typeof(SingleReelStopAction).GetField("_stopDelay", Any).GetValue(action);
            }

            Assert.Equal(900, DelayOf(1));
            Assert.Equal(100, DelayOf(2));
            var series = (SequenceInterval)type.GetMethod("Build", Any).Invoke(stop, null);
            Assert.Equal(300, ((EmptyIntervalAction)series.ChildActions.Last()).DurationInMilliseconds);
        }
    }
}
