/*
 * Spins the minor jackpot wheel to a sector chosen by the server and records every event posted to
 * the wheel content's state machine. Game time is advanced by hand until the spin task finishes.
 * The recorded sequence must start with init, start and stop, end with a win on the chosen sector,
 * and mark the other five as losses. An unknown sector name must be refused.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Monosyne;
using Monosyne.Events;
using Monosyne.Scene.V3;
using Xunit;
using ZALVETIA.Common.UserInterface.Jackpot;

namespace BrivaRix.Tests.Zalvetia
{
    public class JackpotWheelTests
    {
        [Fact]
        public async Task TheWheelSpinsAndStopsThenOnlyTheServersSectorWins()
        {
            var game = new Game();
            var wheel = new JackpotWheelMinorUiControl(new ControlNode(game) { Blank = true });
            wheel.Initialize();
            var events = new List<string>();
            var content = wheel.SceneObject.FindById<ControlNode>("Root").FindById<ControlNode>("WheelContent");
            // Every posted event is cast to ParamEvent<string>, so any other event kind would
            // throw inside this handler.
            content.StateMachine.EventPosted += e => events.Add(((ParamEvent<string>)e).Param);

            var spin = wheel.SpinAsync("x25_1");
            // Up to 200 frames of 16 ms, about 3.2 seconds of game time; the short real delay
            // gives the spin's continuations time to run between ticks.
            for (var i = 0; i < 200 && !spin.IsCompleted; i++)
            {
                game.Tick(TimeSpan.FromMilliseconds(16));
                await Task.Delay(5);
            }
            await spin.WaitAsync(TimeSpan.FromSeconds(5));

            Assert.Equal(new[] { "init", "wheel_start", "wheel_stop" }, events.GetRange(0, 3));
            Assert.Equal("x25_1_win", events[events.Count - 1]);
            Assert.Equal(5, events.FindAll(e => e.EndsWith("_lose")).Count);
            Assert.DoesNotContain("x25_1_lose", events);
            await Assert.ThrowsAsync<ArgumentException>(() => wheel.SpinAsync("grand"));
        }
    }
}
