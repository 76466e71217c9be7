/*
 * Two tests. In the first, AlternativeCustomFreeSpinsBgSoundComponent sends its "default" event to
 * every free-spins sound node on each StartFreeSpinsSound, then "sound" to the node for that mode;
 * the nodes are found by Id in the sounds container. In the second, MultiplierSoundComponent moves
 * a current position through a list of looping sound players and plays the sound at that position.
 * Posted records the string parameter of every event posted to a node.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Monosyne;
using Monosyne.Components;
using Monosyne.Events;
using Monosyne.Scene.V3;
using ReelsEngine.V2ToV3Migration;
using Slots.Common;
using TelmeRia.Core.BaseGame;
using TelmeRia.Shared.Slot.EnvironmentComponents;
using TelmeRia.Slot;
using TelmeRia.Slot.Footer;
using TelmeRia.Slot.SlotCommon;
using Xunit;

#pragma warning disable CS0618 // LoadContext and MachineEnvironment are obsolete in the parts, and still what they run on.

namespace BrivaRix.Tests.SlotComponents
{
    public class SoundComponentsTests
    {
        /// <summary>
        /// Only events posted after this subscription are collected, so it is called before the
        /// component is initialized.
        /// </summary>
        private static List<string> Posted(ControlNode node)
        {
            var posted = new List<string>();
            node.StateMachine.EventPosted += e => posted.Add(((ParamEvent<string>)e).Param);
            return posted;
        }

        [Fact]
        public void FreeSpinsPlayTheSoundOfTheirModeInTheCustomStateAndAnUnknownModeTheFirst()
        {
            var game = new SlotsGame();
            var sounds = new ContainerNode(game);
            var plain = new ControlNode(game) { Id = "reels_freespins" };
            var silly = new ControlNode(game) { Id = "reels_freespins_silly" };
            sounds.AddChild(plain);
            sounds.AddChild(silly);
            var plainPosted = Posted(plain);
            var sillyPosted = Posted(silly);
            // The sounds container goes in as the fifteenth argument. Its children's Ids match the
            // names given to the component.
            var context = new LoadContext(null, null, new BaseReelsGame(null), new DefaultGraphicsSlotParams(), new ResponseWrapper(false),
                game, null, null, null, null, null, null, null, null, sounds, null, null, new CancellationTokenSource(), new EventAggregator(), null);
            var component = new AlternativeCustomFreeSpinsBgSoundComponent("sound", "default", "reels_freespins", "reels_freespins_silly");
            component.SetGameEnvironment(new MachineEnvironment(context, null, null, null, null, null, null, null));
            component.Initialize();

            // Mode 1 picks reels_freespins_silly. Both nodes get "default" first, and then only
            // that node gets "sound".
            component.StartFreeSpinsSound(1);
            Assert.Equal(new[] { "default" }, plainPosted);
            Assert.Equal(new[] { "default", "sound" }, sillyPosted);

            // Mode 7 matches no name, so after "default" to both, "sound" goes to the first node,
            // reels_freespins.
            component.StartFreeSpinsSound(7);
            Assert.Equal(new[] { "default", "default", "sound" }, plainPosted);
            Assert.Equal(new[] { "default", "sound", "default" }, sillyPosted);
        }

        [Fact]
        public void EachWinMovesToTheNextMultiplierSoundUntilTheLastAndAResetGoesBackToTheFirst()
        {
            var game = new Game();
            // Three looping players. IsPlaying on each wrapper shows which one is current.
            var wrappers = Enumerable.Range(0, 3).Select(_ => (ISoundPlayerWrapper)new SoundPlayerNodeWrapper(new SoundPlayerNode(game)) { Loop = true }).ToList();
            var sounds = new MultiplierSoundComponent(wrappers);
            bool[] Playing() => wrappers.Select(w => w.IsPlaying).ToArray();

            // The first GoToNextSound plays index 1, so the current position starts at index 0.
            sounds.GoToNextSound();
            Assert.Equal(new[] { false, true, false }, Playing());

            // The test stops the current sound itself before each move, so IsPlaying reflects only
            // the sound just started. Two more moves reach index 2.
            sounds.StopCurrentSound();
            sounds.GoToNextSound();
            sounds.StopCurrentSound();
            sounds.GoToNextSound();
            Assert.Equal(new[] { false, false, true }, Playing());

            sounds.StopCurrentSound();
            // Reset moves back to index 0, and PlayCurrentSound is what starts it playing.
            sounds.ResetToFirstSound();
            sounds.PlayCurrentSound();
            Assert.Equal(new[] { true, false, false }, Playing());
        }
    }
}
