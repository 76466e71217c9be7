/*
 * Checks that StickyWildComponent, restoring sticky wilds for icon 15 from saved cell indexes,
 * skips a cell that already has a sticky wild entity. The engine ends with one sticky entity, not
 * two. The five-reel, three-line ReelEngine is attached to the game environment before Load, and
 * the existing sticky entity is made directly on that engine.
 */
using System.Collections.Generic;
using System.Threading;
using Monosyne;
using Monosyne.Actions.Interval;
using ReelsEngine;
using Slots.Common;
using TelmeRia.Core;
using TelmeRia.Core.BaseGame;
using TelmeRia.Shared.Slot.ReelEngineInfra;
using TelmeRia.Slot;
using TelmeRia.Slot.Components;
using TelmeRia.Slot.SlotCommon;
using Xunit;

#pragma warning disable CS0618 // LoadContext is obsolete in the parts, and still what they run on.

namespace BrivaRix.Tests.SlotComponents
{
    public class StickyWildComponentTests
    {
        /// <summary>
        /// Exposes the protected InitStickyWildAction for icon 15, passing null view reels and a
        /// fresh EmptyIntervalAction.
        /// </summary>
        private class Sticky : StickyWildComponent
        {
            public Sticky() : base(15)
            {
            }

            public EmptyIntervalAction Init(List<int> restored) => InitStickyWildAction(restored, null, new EmptyIntervalAction());
        }

        [Fact]
        public void RestoredCellThatAlreadyHoldsAStickyWildGetsNoSecondOne()
        {
            var game = new Game();
            var reelsGame = new BaseReelsGame(null) { GameEnvironment = new GameEnvironment(game, null) };
            reelsGame.GameEnvironment.ReelEngine = new ReelEngine(game, null, null, null, new DefaultReelsConfig(Vector2D.Zero, Vector2D.Zero, Vector2D.Zero, 5, 3), null);
            var context = new LoadContext(null, null, reelsGame, new DefaultGraphicsSlotParams { ReelCount = 5 },
                new ResponseWrapper(false), new SlotsGame(), null, null, null, null, null, null, null, null, null, null,
                null, new CancellationTokenSource(), new EventAggregator(), null);
            var component = new Sticky();
            component.Load(context);
            var engine = reelsGame.ReelEngine;
            engine.CreateStickyWildIconEntity(2, 1, 15);

            // Index 7 on five reels is reel 2, line 1: the cell already sticky.
            var action = component.Init(new List<int> { 7 });
            action.Begin();

            // Only the entity made before Begin is present.
            Assert.Single(engine.EntitiesEngine.GetStickyEntities().Array);
        }
    }
}
