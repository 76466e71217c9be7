/*
 * Checks that the custom anticipator sound model returns a per-anticipator sound when one is
 * registered. Otherwise it falls back to the wrapped default model's sound for the reel.
 */
using System.Collections.Generic;
using Monosyne;
using Monosyne.Scene.V3;
using ReelsEngine.V2ToV3Migration;
using TelmeRia.Core.Sounds;
using TelmeRia.Shared.Slot.Components.Sounds;
using Xunit;

namespace BrivaRix.Tests.TelmeRia
{
    public class SharedAnticipatorsSoundModelTests
    {
        [Fact]
        public void AnAnticipatorPlaysItsOwnReelSoundOrElseTheWrappedModelsOne()
        {
            var game = new Game();
            // Each call builds a separate player, so Assert.Same can tell the sounds apart.
            ISoundPlayerWrapper Sound() => new SoundPlayerNodeWrapper(new SoundPlayerNode(game));
            var defaultReel0 = Sound();
            var defaultReel1 = Sound();
            var secondAnticipatorReel1 = Sound();
            var model = new CustomAnticipatorsReelSoundModel(
                new DefaultReelSoundModel(null, null, null, new[] { defaultReel0, defaultReel1 }, null),
                new Dictionary<int, Dictionary<int, ISoundPlayerWrapper>>
                {
                    [0] = new Dictionary<int, ISoundPlayerWrapper>(),
                    [1] = new Dictionary<int, ISoundPlayerWrapper> { [1] = secondAnticipatorReel1 },
                });

            Assert.Same(secondAnticipatorReel1, model.GetAnticipatorSound(1, 1));
            Assert.Same(defaultReel0, model.GetAnticipatorSound(0, 1));
            // The fallback is chosen by the first argument: (0, 1) gives reel 0's default and (1,
            // 0) reel 1's, including the case where the inner map is empty.
            Assert.Same(defaultReel1, model.GetAnticipatorSound(1, 0));
        }
    }
}
