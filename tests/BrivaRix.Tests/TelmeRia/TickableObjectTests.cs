/*
 * Checks that a component added to a TickableObject gets Update on each Game.Tick and stops
 * getting it once removed.
 */
using System;
using Monosyne;
using Monosyne.Components;
using TelmeRia.Slot.MoveToMonosyneOrHelpers;
using Xunit;

namespace BrivaRix.Tests.TelmeRia
{
    public class TickableObjectTests
    {
        private class Counter : GameComponent
        {
            /// <summary>
            /// Counts Update calls; this count is the test's only measure of whether the component
            /// was ticked.
            /// </summary>
            public int Updates;
            public Counter(Game game) : base(game) { }
            public override void Update(GameTime gameTime) => Updates++;
        }

        [Fact]
        public void ItsComponentsAreUpdatedOnEveryFrameUntilTakenOut()
        {
            var game = new Game();
            var tickable = new TickableObject(game);
            var component = new Counter(game);

            tickable.AddChild(component);
            game.Tick(TimeSpan.FromMilliseconds(16));
            game.Tick(TimeSpan.FromMilliseconds(16));
            tickable.RemoveChild(component);
            game.Tick(TimeSpan.FromMilliseconds(16));

            // Two ticks happen while the component is attached and one after removal, so the count
            // is 2.
            Assert.Equal(2, component.Updates);
        }
    }
}
