/*
 * Builds the tables that map each game mode to the scene node id of its music, one for general
 * play and one for super free spins. The lists are created in the constructor, but each entry's
 * Sound and SoundWrapper stay null until the state machine first enters InitGame, when the nodes
 * are looked up in the slot scene. Code that reads sounds from these lists before then gets null
 * values.
 */
using System.Collections.Generic;
using TelmeRia.Core.BaseGame.GenericStateMachine;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Shared.Slot.SlotCommon.GameStateMachine;
using TelmeRia.Slot.Scene;
using TelmeRia.Slot.Slot.Slot280.SlotSwitcher.SlotModes;
using Monosyne.Scene.V3;
using ReelsEngine.V2ToV3Migration;
using Slots.Common.Utils.Machines;

namespace TelmeRia.Slot.Slot.Slot280.Music
{
    internal class Slot280GameMusicConfiguration
    {
        private readonly ISlotSceneProvider _sceneProvider;
        private readonly IGameStateMachine<SpinResponse> _stm;

        public IReadOnlyList<Slot280GameMusicInfo> MusicByMode { get; }
        
        public IReadOnlyList<Slot280GameMusicInfo> SuperFsMusicByMode { get; }

        public Slot280GameMusicConfiguration(ISlotSceneProvider sceneProvider, IGameStateMachine<SpinResponse> stm)
        {
            _sceneProvider = sceneProvider;
            _stm = stm;

            // Subscribing here means the scene lookup is delayed until InitGame is entered.
            _stm.GetInitGame().Entered += OnInitGame;

            MusicByMode = GetMusicConfiguration();
            SuperFsMusicByMode = GetSuperFsMusicConfiguration();
        }

        private void OnInitGame()
        {
            // The handler unsubscribes before doing any work, so later entries into InitGame do
            // not look up the sounds again.
            _stm.GetInitGame().Entered -= OnInitGame;
            ProcessConfigurations();
        }

        /// <summary>
        /// ReSpinsMode2 and ReSpinsMode2GiantReel both use "respin_bg_1", so two entries look up
        /// the same node id.
        /// </summary>
        private List<Slot280GameMusicInfo> GetMusicConfiguration() => new List<Slot280GameMusicInfo>()
        {
            new Slot280GameMusicInfo(Slot280GameMode.BaseGameMixedMode, "base_game_0"),
            new Slot280GameMusicInfo(Slot280GameMode.BaseGameMode1, "base_game_1"),
            new Slot280GameMusicInfo(Slot280GameMode.BaseGameMode2, "base_game_2"),
            new Slot280GameMusicInfo(Slot280GameMode.BaseGameMode3, "base_game_3"),
            new Slot280GameMusicInfo(Slot280GameMode.BaseGameMode4, "base_game_4"),
            new Slot280GameMusicInfo(Slot280GameMode.FreeSpinsMode1, "free_spins_0"),
            new Slot280GameMusicInfo(Slot280GameMode.FreeSpinsMode2, "free_spins_1"),
            new Slot280GameMusicInfo(Slot280GameMode.FreeSpinsMode3, "free_spins_2"),
            new Slot280GameMusicInfo(Slot280GameMode.FreeSpinsMode4, "free_spins_3"),
            new Slot280GameMusicInfo(Slot280GameMode.ReSpinsMode1, "respin_bg_0"),
            new Slot280GameMusicInfo(Slot280GameMode.ReSpinsMode2, "respin_bg_1"),
            new Slot280GameMusicInfo(Slot280GameMode.ReSpinsMode2GiantReel, "respin_bg_1"), 
            new Slot280GameMusicInfo(Slot280GameMode.ReSpinsMode3, "respin_bg_2"),
            new Slot280GameMusicInfo(Slot280GameMode.ReSpinsMode4, "respin_bg_3"),
        };
        
        /// <summary>
        /// Only the four free-spins modes appear here, so looking up a super free-spins track for
        /// any other mode finds no entry.
        /// </summary>
        private List<Slot280GameMusicInfo> GetSuperFsMusicConfiguration() => new List<Slot280GameMusicInfo>()
        {
            new Slot280GameMusicInfo(Slot280GameMode.FreeSpinsMode1, "super_free_spins_0"),
            new Slot280GameMusicInfo(Slot280GameMode.FreeSpinsMode2, "super_free_spins_1"),
            new Slot280GameMusicInfo(Slot280GameMode.FreeSpinsMode3, "super_free_spins_2"),
            new Slot280GameMusicInfo(Slot280GameMode.FreeSpinsMode4, "super_free_spins_3"),
        };

        private void ProcessConfigurations()
        {
            foreach (var info in MusicByMode)
            {
                // Sound is the player taken from the scene node whose id is SoundName; the wrapper
                // built from it is what the sound actions use.
                info.Sound = _sceneProvider.SlotScene.FindById<AbstractNode>(info.SoundName).GetSound(); 
                info.SoundWrapper = SoundPlayerWrapperBuilder.ToSoundWrapper(info.Sound);
            }
            
            // Super free-spins entries are filled the same way, in a separate pass.
            foreach (var info in SuperFsMusicByMode)
            {
                info.Sound = _sceneProvider.SlotScene.FindById<AbstractNode>(info.SoundName).GetSound(); 
                info.SoundWrapper = SoundPlayerWrapperBuilder.ToSoundWrapper(info.Sound);
            }
        }
    }
}
