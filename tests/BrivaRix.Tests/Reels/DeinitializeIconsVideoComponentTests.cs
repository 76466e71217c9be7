/*
 * Checks that the icon video component, built with a count of 2, stops the videos of the first two
 * icons when a bonus starts and restores them when the bonus is canceled. The third icon is left
 * untouched throughout. The load context is filled with nulls except for the game, base reels
 * game, slot params, response wrapper, token source and event aggregator. The environment gets a
 * fake icon model whose icons each hold one initialized video sprite, so each video's state after
 * each message can be read straight from the fake.
 */
using System.Threading;
using Monosyne;
using Monosyne.Components;
using Monosyne.Scene.V3;
using ReelsEngine;
using ReelsEngine.V2ToV3Migration;
using Slots.Common;
using TelmeRia.Core.BaseGame;
using TelmeRia.Shared.Slot.EnvironmentComponents;
using TelmeRia.Slot;
using TelmeRia.Slot.SlotCommon;
using Xunit;
using static TelmeRia.Shared.Slot.Events.SlotEvents;

#pragma warning disable CS0618 // LoadContext and the environments are obsolete in the parts, and still what they run on.

namespace BrivaRix.Tests.Reels
{
    public class DeinitializeIconsVideoComponentTests
    {
        [Fact]
        public void IconVideosUpToTheCountStopForTheBonusAndComeBackAfterIt()
        {
            var game = new SlotsGame();
            var icons = new Icons(game, 3);
            var context = new LoadContext(null, null, new BaseReelsGame(null), new DefaultGraphicsSlotParams(), new ResponseWrapper(false),
                game, null, null, null, null, null, null, null, null, null, null, null, new CancellationTokenSource(),
                new EventAggregator(), null);
            var environment = new MachineEnvironment(context, null, null, null, null, null, null, null) { IconModel = icons };
            // The count 2 limits the component to icons 0 and 1, which is why icon 2 keeps its
            // video initialized below.
            var component = new DeinitializeIconsVideoComponent(2);
            component.SetGameEnvironment(environment);
            component.Initialize();

            // The environment must be set and Initialize called before messages are handled.
            component.Handle(new OnBonus(null, null));

            Assert.False(icons.Videos[0].IsInitialized);
            // The second video is expected to be inactive as well as deinitialized.
            Assert.False(icons.Videos[1].Active);
            Assert.True(icons.Videos[2].IsInitialized);

            component.Handle(new BonusCanceled());

            Assert.True(icons.Videos[0].IsInitialized);
            // After the cancel, the second video is expected to be visible again.
            Assert.True(icons.Videos[1].Visible);
        }

        /// <summary>
        /// Every icon is a container with one video sprite child, so the component can find each
        /// video under the icon it is given.
        /// </summary>
        private class Icons : IIconModel
        {
            public readonly VideoSpriteNode[] Videos;
            private readonly ContainerNode[] _icons;

            public Icons(Game game, int count)
            {
                Videos = new VideoSpriteNode[count];
                _icons = new ContainerNode[count];
                for (var i = 0; i < count; i++)
                {
                    Videos[i] = new VideoSpriteNode(game);
                    // Initialized up front, so the later deinitialization shows up as
                    // IsInitialized turning false.
                    Videos[i].Initialize();
                    _icons[i] = new ContainerNode(game);
                    _icons[i].AddChild(Videos[i]);
                }
            }

            /// <summary>
            /// Every reel reports the same icon count, whatever index is passed.
            /// </summary>
            public int IconCount(int reelIndex) => _icons.Length;

            /// <summary>
            /// Returns the container by icon index and ignores the animated flag and reel index.
            /// </summary>
            public GameComponent Icon(int iconIndex, bool animated = true, int reelIndex = 0) => _icons[iconIndex];

            public ISoundPlayerWrapper GetIconSound(int iconIndex) => null;
        }
    }
}
