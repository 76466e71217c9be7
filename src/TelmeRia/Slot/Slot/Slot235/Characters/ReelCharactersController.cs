/*
 * Moves character, poster, hunter and banner animations between a shared pool node and
 * per-position holders on the reels, and switches their state machines. All node lists are found
 * at construction by numbered id patterns and are indexed directly by character, position or reel
 * id. _occupiedPositions records which holder is filled and by what, so each position takes at
 * most one item until HideCharacters returns everything to the pool. Free-spin mode is switched on
 * the party node, and the scene-wide fade node darkens or restores the slot.
 */
using TelmeRia.Shared;
using Monosyne.Components;
using Monosyne.Ext;
using Monosyne.Scene.V3;
using ReelsEngine.V2ToV3Migration;
using Slots.Common.Helpers;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;

namespace TelmeRia.Slot.Slot.Slot235.Characters
{
    internal class ReelCharactersController
    {
        /// <summary>
        /// Maps a holder position to what it holds: a character index, or 4 for the wanted poster;
        /// HideCharacters uses the value to pick which node to return to the pool.
        /// </summary>
        private readonly IDictionary<int, int> _occupiedPositions = new Dictionary<int, int>();

        private readonly AbstractNode _party;
        private readonly AbstractNode _wanted;
        private readonly AbstractNode _darkness;
        private readonly AbstractNode _respinSound;
        private readonly AbstractNode _characterPool;

        private readonly IList<AbstractNode> _holders;
        private readonly IList<AbstractNode> _frames;
        private readonly IList<AbstractNode> _banners;
        private readonly IList<AbstractNode> _hunters;
        private readonly IList<AbstractNode> _characters;

        public ReelCharactersController(GameComponent scene, string nodeId = "characters")
        {
            _characterPool = scene.FindById<AbstractNode>(nodeId);

            // Callers index these lists directly by character, position or reel id, so those ids
            // must fall within the range of each list.
            _frames =  _characterPool.FindAllByPattern<AbstractNode>("hunter_{0}");
            _banners = _characterPool.FindAllByPattern<AbstractNode>("banner_{0}");
            _hunters = _characterPool.FindAllByPattern<AbstractNode>("fs_hunter_{0}");
            _holders = _characterPool.FindAllByPattern<AbstractNode>("character_holder_{0}");
            _characters = _characterPool.FindAllByPattern<AbstractNode>("character_{0}");
            _respinSound = _characterPool.FindById<AbstractNode>("respin_sound");
            _wanted = _characterPool.FindById<AbstractNode>("wanted_icon");
            _party = _characterPool.FindById<AbstractNode>("party");

            _darkness = scene.FindById<AbstractNode>("slot_fade");
        }

        public void ShowCharacterOnReels(int characterId, int position)
        {
            // A position that is already occupied is left as it is, so a second call for that
            // position does nothing, even with a different character.
            if (!_occupiedPositions.ContainsKey(position))
            {
                AbstractNode character = _characters[characterId];
                // The node is detached from the pool before being attached to the holder;
                // HideCharacters reverses this.
                _characterPool.RemoveChild(character);
                _holders[position].AddChild(character);
                character.PostStateMachineEvent("idle");
                _occupiedPositions.Add(position, characterId); 
            }
        }

        public void HideCharacters()
        {
            if (_occupiedPositions.Count == 0)
            {
                return;
            }

            foreach (var pos in _occupiedPositions)
            {
                // After the holder is emptied, the same node is reset to "default" and added back
                // to the pool for reuse.
                _holders[pos.Key].RemoveAllChildren();
                // A stored value of 4 means the wanted poster, because ShowPoster records 4; any
                // other value indexes _characters.
                AbstractNode anim = pos.Value == 4 ? _wanted : _characters[pos.Value];
                anim.PostStateMachineEvent("default");
                _characterPool.AddChild(anim);
            }
            // Cleared only after the loop, because a Dictionary cannot be changed while it is
            // being enumerated.
            _occupiedPositions.Clear();
        }

        public void ShowPoster(int position)
        {
            if (!_occupiedPositions.ContainsKey(position))
            {
                _characterPool.RemoveChild(_wanted);
                _holders[position].AddChild(_wanted);
                _wanted.PostStateMachineEvent("idle");
                // Recording 4 makes HideCharacters return _wanted rather than a character node.
                _occupiedPositions.Add(position, 4);
            }
        }

        public void RestoreHunterAppearance(int characterId)
        {
            _hunters[characterId].PostStateMachineEvent("on");
        }

        public void ShowHuntersOnFreeSpins(IList<int> hunterIds)
        {
            foreach (var hunterId in hunterIds)
            {
                _hunters[hunterId].PostStateMachineEvent("on");
            }
        }

        public async Task ShowHunterAppearanceAsync(int characterId, CancellationToken token)
        {
            // "static" is posted only after the awaited "show" animation has completed.
            await _frames[characterId].PostStateMachineEventAsync("show", token).WithCancellation(token);

            _frames[characterId].PostStateMachineEvent("static");
        }

        public Task ShowHunterAbilityAsync(int characterId, CancellationToken token)
        {
            return _hunters[characterId].PostStateMachineEventAsync("anim", token).WithCancellation(token);
        }

        public void HideHunters()
        {
            // Switches the party node to "fs" while resetting the base frames; HideFreeSpinHunters
            // does the reverse, with "base" and the fs_hunter nodes.
            SetFreeSpinsMode(true);
            foreach (var hunter in _frames)
            {
                hunter.PostStateMachineEvent("default");
            }
        }

        public void HideFreeSpinHunters()
        {
            SetFreeSpinsMode(false);
            foreach (var hunter in _hunters)
            {
                hunter.PostStateMachineEvent("off");
            }
        }

        public void SetFreeSpinsMode(bool enable)
        {
            _party.PostStateMachineEvent(enable ? "fs" : "base");
        }

        public void ShowRespinState(int characterId)
        {
            _frames[characterId].PostStateMachineEvent("respin");
        }

        public void PlayRespinSound()
        {
            _respinSound.PostStateMachineEvent("play");
        }

        public void ShowBannerOnReel(int reelId)
        {
            _banners[reelId].PostStateMachineEvent("show");
        }

        public void HideBanners()
        {
            foreach (var banner in _banners)
            {
                banner.PostStateMachineEvent("default");
            }
        }

        /// <summary>
        /// "show" and "hide" go to the scene-level slot_fade node, which is found outside the
        /// character pool.
        /// </summary>
        public void MakeDarkness()
        {
            _darkness.PostStateMachineEvent("show");
        }

        public void MakeDawn()
        {
            _darkness.PostStateMachineEvent("hide");
        }
    }
}
