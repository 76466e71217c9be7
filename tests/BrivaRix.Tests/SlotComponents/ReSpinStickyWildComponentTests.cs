/*
 * Checks the restore step of ReSpinStickyWildComponent. Given the restored cell indexes and the
 * visible reels, InitStickyWildAction creates a sticky wild entity only in cells whose icon is one
 * of the ids given to the constructor, 2 and 12. The reel engine, with an icon model that supplies
 * nothing, is set on the BaseReelsGame's GameEnvironment before Load. The component's work is then
 * read back from the engine's entities.
 */
using System.Collections.Generic;
using System.Threading;
using Monosyne;
using Monosyne.Actions.Interval;
using Monosyne.Components;
using ReelsEngine;
using ReelsEngine.V2ToV3Migration;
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
    public class ReSpinStickyWildComponentTests
    {
        /// <summary>
        /// Reports zero icons per reel and returns null for every icon and sound.
        /// </summary>
        private class Icons : IIconModel
        {
            public int IconCount(int reelIndex) => 0;
            public GameComponent Icon(int iconIndex, bool animated = true, int reelIndex = 0) => null;
            public ISoundPlayerWrapper GetIconSound(int iconIndex) => null;
        }

        /// <summary>
        /// Exposes the protected InitStickyWildAction with sticky ids 2 and 12, passing it a fresh
        /// EmptyIntervalAction.
        /// </summary>
        private class Sticky : ReSpinStickyWildComponent
        {
            public Sticky() : base(new List<int> { 2, 12 })
            {
            }

            public EmptyIntervalAction Init(List<int> restored, List<List<int>> viewReels) => InitStickyWildAction(restored, viewReels, new EmptyIntervalAction());
        }

        [Fact]
        public void OnlyRestoredCellsHoldingAStickyWildGetOne()
        {
            var game = new Game();
            var reelsGame = new BaseReelsGame(null) { GameEnvironment = new GameEnvironment(game, null) };
            reelsGame.GameEnvironment.ReelEngine = new ReelEngine(game, null, null, new Icons(), new DefaultReelsConfig(Vector2D.Zero, Vector2D.Zero, Vector2D.Zero, 5, 3), null);
            var context = new LoadContext(null, null, reelsGame, new DefaultGraphicsSlotParams { ReelCount = 5 },
                new ResponseWrapper(false), new SlotsGame(), null, null, null, null, null, null, null, null, null, null,
                null, new CancellationTokenSource(), new EventAggregator(), null);
            var component = new Sticky();
            component.Load(context);
            // Each inner list is one line across five reels.
            var viewReels = new List<List<int>> { new List<int> { 5, 5, 5, 5, 5 }, new List<int> { 5, 5, 12, 7, 5 }, new List<int> { 5, 5, 5, 5, 5 } };

            // Indexes 7 and 8 on five reels are line 1, reels 2 and 3: a sticky wild (12) and an ordinary icon.
            component.Init(new List<int> { 7, 8 }, viewReels).Begin();

            var sticky = reelsGame.ReelEngine.EntitiesEngine.GetStickyEntities().Array;
            Assert.Single(sticky);
            Assert.NotNull(reelsGame.ReelEngine.GetStickyIconEntity(2, 1, 12));
        }
    }
}
