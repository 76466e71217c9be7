/*
 * Drives the free-spin background music, the auto-spin loop and the coin-flight sound effects. It
 * finds their nodes in the scene once, then replays them on request. A track is restarted by
 * posting "stop_sound" and then "sound" to its node's state machine, and moving to a later
 * free-spin track fades out and stops the track just before it. Coin-start sounds rotate through a
 * list, so consecutive coins use different players. The progressive component calls these methods
 * as free spins move through their stages.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Shared;
using Monosyne;
using Monosyne.Actions;
using Monosyne.Actions.Interval;
using Monosyne.Components;
using Monosyne.Ext;
using Monosyne.Ext.Utils;
using Monosyne.Scene.V3;
using ReelsEngine.V2ToV3Migration;
using Slots.Common.Helpers;
using Slots.Common.Utils.Machines;

namespace TelmeRia.Slot.Slot.Slot119.FreeSpins
{
    internal class Slot119MusicSwitcher {
        public Slot119MusicSwitcher(GameComponent scene, Monosyne.Game game) {
            // Music nodes are indexed by the FreeSpinsMusic ordinal, so their list positions must
            // follow the enum order.
            _freeSpinsMusics = scene.FindAllByPattern<ControlNode>(MusicTemplate);
            _coinFlyStartSounds = scene.FindAllByPattern<AbstractNode>(CoinStartTemplate).Select(node => node.GetSound()).ToList();
            _autoSpinMusic = scene.FindById<ControlNode>("reels_spin");
            
            _coinFlyEndSound = scene.FindById<AbstractNode>(CoinEndTemplate).GetSound();
            // One activator, built on the game's frame pulse with no action yet, runs every
            // fade-out this class starts.
            _actionActivator = new Monosyne.Actions.ActionActivator(game.FramePulse, null);
        }

        public void PlayAutoSpinMusic() {
            if (_autoSpinMusic == null) {
                return;
            }

            // Stopping first makes a repeated call restart the loop rather than leave it playing
            // from where it was.
            _autoSpinMusic.PostStateMachineEvent("stop_sound");
            _autoSpinMusic.PostStateMachineEvent("sound");
        }

        public void StopAutoSpinMusic() {
            _autoSpinMusic?.PostStateMachineEvent("stop_sound");
        }

        public void InitMusic(SpinResponse current) {
            if (current.FreeSpins.Count == 0 || current.ActiveGameZones == null || current.ActiveGameZones.Count == 0) {
                return;
            }
            
            // Only the first active zone picks the track: zone 1 gives the opening music and zones
            // 2 to 4 give the three later tracks. Any other zone leaves the music as it is.
            int currentZone = current.ActiveGameZones[0];
            switch (currentZone) {
                case 1:
                    PlayMusic(FreeSpinsMusic.FsStartMusic);
                    break;
                case 2:
                    PlayMusic(FreeSpinsMusic.FirstMusic);
                    break;
                case 3:
                    PlayMusic(FreeSpinsMusic.SecondMusic);
                    break;
                case 4:
                    PlayMusic(FreeSpinsMusic.ThirdMusic);
                    break;
            }
        }

        public async void PlayMusic(FreeSpinsMusic sound, bool stopPrevious = true) {
            int index = (int) sound;
            // A track with no matching scene node is silently ignored.
            if (index >= _freeSpinsMusics.Count) {
                return;
            }
            
            _freeSpinsMusics[index].PostStateMachineEvent("stop_sound");
            _freeSpinsMusics[index].PostStateMachineEvent("sound");

            // Only the track one step back is faded, so jumping from FsStartMusic straight to
            // SecondMusic fades FirstMusic and leaves FsStartMusic playing. Because the method is
            // async void, callers do not wait for the fade.
            if (index > 0 && stopPrevious) {
                await StartActionAsync(_freeSpinsMusics[index - 1].GetAnimation("fade_out"));
                StopMusicInternal(_freeSpinsMusics[index - 1]);
            }
        }

        private void StopMusicInternal(AbstractNode obj) {
            // Stops every sound player found under the node, not just the node itself.
            obj.FindByType<SoundPlayerNode>().ForEach(x => x.Stop());
        }

        public void StopMusic() {
            _freeSpinsMusics.ForEach(StopMusicInternal);
        }

        public void PlayCoinFlyStartSound() {
            if (_coinFlyStartSounds.Count == 0) {
                return;
            }

            // Round robin: with three players the calls use 0, 1, 2, 0 and so on. Stop before Play
            // restarts a player that is still sounding.
            _coinFlyStartSounds[_currentCoinStartSound].Stop();
            _coinFlyStartSounds[_currentCoinStartSound].Play();

            _currentCoinStartSound++;
            if (_currentCoinStartSound >= _coinFlyStartSounds.Count) {
                _currentCoinStartSound = 0;
            }
        }

        public void PlayCoinFlyEndSound() {
            if (_coinFlyEndSound == null) {
                return;
            }

            _coinFlyEndSound.Stop();
            _coinFlyEndSound.Play();
        }
        
        /// <summary>
        /// Each call takes over the shared activator, waits for the action's Done event and then
        /// stops the activator.
        /// </summary>
        private async Task StartActionAsync(AbstractIntervalAction action) {
            _actionActivator.Action = action;
            _actionActivator.Start();
            await TaskHelpers.FromEvent(
                s => action.Done += s,
                s => action.Done -= s);
            _actionActivator.Stop();
        }

        public enum FreeSpinsMusic {
            FsStartMusic,
            FirstMusic,
            SecondMusic,
            ThirdMusic
        }

        private const string MusicTemplate = "free_spins_bg_{0}";
        private const string CoinStartTemplate = "coins_fly_sound_{0}";
        private const string CoinEndTemplate = "hole_coins_sound";
        private readonly Monosyne.Actions.ActionActivator _actionActivator;
        private readonly List<SoundPlayerNode> _coinFlyStartSounds;
        private readonly SoundPlayerNode _coinFlyEndSound;
        private readonly List<ControlNode> _freeSpinsMusics;
        private readonly ControlNode _autoSpinMusic;
        private int _currentCoinStartSound;
    }
}
