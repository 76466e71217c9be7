/*
 * Plays one looped music track for each game phase and stops tracks. Each Play method reads the
 * current spin response and asks the matching mode holder for the mode. It takes the first
 * configuration entry with that mode, stops all music that is playing and then starts the new
 * track looped. The stop methods scan both configuration lists for players in the PLAYING state
 * and run one stop action per track in parallel on the frame pulse. An End message triggers the
 * fading stop. The controller adds itself as a listener in its constructor and removes itself in
 * Dispose.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Slot.Actions.Sounds;
using TelmeRia.Slot.Events.AutoSpinEvents;
using TelmeRia.Slot.Slot.Slot280.SlotSwitcher.SlotModes;
using TelmeRia.Slot.Slot.Slot280.SlotSwitcher.SlotModes.ModeHolders;
using Monosyne;
using Monosyne.Actions;
using Monosyne.Actions.Interval;
using Monosyne.AudioPlayers;
using Monosyne.Ext;
using Monosyne.Scene.V3;
using ReelsEngine.V2ToV3Migration;
using Slots.Common;

namespace TelmeRia.Slot.Slot.Slot280.Music
{
    internal class Slot280GameMusicController : IListener<End>, IDisposable
    {
        private readonly IFramePulse _framePulse;
        private readonly IEventAggregator _eventAggregator;
        private readonly IResponseProvider<SpinResponse> _responseProvider;
        private readonly Slot280BaseGameModeHolder _baseGameModeHolder;
        private readonly Slot280FreeSpinsModeHolder _freeSpinsModeHolder;
        private readonly Slot280ReSpinsModeHolder _reSpinsModeHolder;
        private readonly Slot280GameMusicConfiguration _musicConfiguration;

        private IReadOnlyList<Slot280GameMusicInfo> MusicByMode => _musicConfiguration.MusicByMode;
        private IReadOnlyList<Slot280GameMusicInfo> SuperFsMusicByMode => _musicConfiguration.SuperFsMusicByMode;

        public Slot280GameMusicController(
            IFramePulse framePulse,
            IEventAggregator eventAggregator,
            IResponseProvider<SpinResponse> responseProvider,
            Slot280BaseGameModeHolder baseGameModeHolder, 
            Slot280FreeSpinsModeHolder freeSpinsModeHolder, 
            Slot280ReSpinsModeHolder reSpinsModeHolder, 
            Slot280GameMusicConfiguration musicConfiguration)
        {
            _framePulse = framePulse;
            _eventAggregator = eventAggregator;
            _responseProvider = responseProvider;
            _baseGameModeHolder = baseGameModeHolder;
            _freeSpinsModeHolder = freeSpinsModeHolder;
            _reSpinsModeHolder = reSpinsModeHolder;
            _musicConfiguration = musicConfiguration;
            _eventAggregator.AddListener(this);
        }

        /// <summary>
        /// Unlike the Play methods, this reads the holder's CurrentMode rather than the server
        /// response. LINQ First throws InvalidOperationException if no entry has that mode.
        /// </summary>
        public ISoundPlayerWrapper GetBaseGameMusic()
        {
            var mode = _baseGameModeHolder.CurrentMode;
            return MusicByMode.First(x => x.Mode == mode).SoundWrapper;
        }
        
        /// <summary>
        /// StopAllMusic is async void and cannot be awaited, so PlayMusic is called as soon as
        /// StopAllMusic returns, possibly before the stop actions have finished.
        /// </summary>
        public void PlayBaseGameMusic()
        {
            var response = _responseProvider.Current;
            var mode = _baseGameModeHolder.GetModeFromServerResponse(response);
            var sound = MusicByMode.First(x => x.Mode == mode).SoundWrapper;
            
            StopAllMusic();
            PlayMusic(sound);
        }
        
        public void PlayFreeSpinsMusic()
        {
            var response = _responseProvider.Current;
            var mode = _freeSpinsModeHolder.GetModeFromServerResponse(response);
            var sound = MusicByMode.First(x => x.Mode == mode).SoundWrapper;
            
            StopAllMusic();
            PlayMusic(sound);
        }
        
        /// <summary>
        /// This searches only the super list, so the mode must be one of the four free-spins modes
        /// or First throws.
        /// </summary>
        public void PlaySuperFreeSpinsMusic()
        {
            var response = _responseProvider.Current;
            var mode = _freeSpinsModeHolder.GetModeFromServerResponse(response);
            var sound = SuperFsMusicByMode.First(x => x.Mode == mode).SoundWrapper;
            
            StopAllMusic();
            PlayMusic(sound);
        }
        
        public void PlayReSpinsMusic()
        {
            var response = _responseProvider.Current;
            var mode = _reSpinsModeHolder.GetModeFromServerResponse(response);
            var sound = MusicByMode.First(x => x.Mode == mode).SoundWrapper;
            
            StopAllMusic();
            PlayMusic(sound);
        }

        /// <summary>
        /// Handles End by fading out every playing track instead of cutting it off.
        /// </summary>
        public void Handle(End message) => StopAllMusicWithFade();
        
        /// <summary>
        /// Because this is async void, callers cannot wait for the looped action, and its
        /// exceptions do not reach them.
        /// </summary>
        private async void PlayMusic(ISoundPlayerWrapper sound) 
        {
            var action = new PlaySoundLoopedAction(sound);
            await _framePulse.StartActionSafeAsync(action);
        }
        
        public async void StopAllMusic()
        {
            // Reading x.Sound.Player requires that the configuration has already filled Sound,
            // which happens on the first entry into InitGame. Entries are filtered before the
            // actions are built, so only tracks that are playing get a stop action.
            var actions = MusicByMode.Where(x => x.Sound.Player.State == PlayerState.PLAYING)
                .Concat(SuperFsMusicByMode.Where(x => x.Sound.Player.State == PlayerState.PLAYING))
                .ToList()
                .Select(x => new StopSoundAction(x.SoundWrapper))
                .ToList();
                
            await _framePulse.StartActionSafeAsync(new ParallelInterval(actions));
        }
        
        public async void StopAllMusicWithFade()
        {
            var actions = MusicByMode.Where(x => x.Sound.Player.State == PlayerState.PLAYING)
                .Concat(SuperFsMusicByMode.Where(x => x.Sound.Player.State == PlayerState.PLAYING))
                .ToList()
                .Select(x => new FadeStopSoundAction(x.SoundWrapper))
                .ToList();
                
            // The fading stops run in parallel, so all playing tracks fade together.
            await _framePulse.StartActionSafeAsync(new ParallelInterval(actions));
        }

        /// <summary>
        /// Removes the listener added in the constructor so End messages stop reaching a disposed
        /// controller.
        /// </summary>
        public void Dispose() => _eventAggregator.RemoveListener(this);
    }
}
