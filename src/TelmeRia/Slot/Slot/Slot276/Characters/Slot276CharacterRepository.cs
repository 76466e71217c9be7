/*
 * Tracks character controls by feature id and keeps them in step with the children of the scene
 * container node whose id is "fs_slot_anim". Add attaches a control and records it; both Clear
 * overloads detach with dispose and then forget. The container is resolved lazily, so the scene
 * lookup runs on the first Add or Clear rather than at construction.
 */
using TelmeRia.Slot.Scene;
using Monosyne.Components;
using Monosyne.Scene.V3;
using Slots.Common.Screen;
using System.Collections.Generic;


namespace TelmeRia.Slot.Slot.Slot276.Characters
{
    public class Slot276CharacterRepository
    {
        private readonly System.Lazy<ContainerNode> _container;
        private readonly IDictionary<int, UiControl> _characters = new Dictionary<int, UiControl>();

        public Slot276CharacterRepository(ISlotSceneProvider slotSceneProvider)
        {
            // Deferring FindById means the repository can be built before the slot scene is
            // available, as long as nothing is added or cleared before then.
            _container = new System.Lazy<ContainerNode>(() => slotSceneProvider.SlotScene.FindById<ContainerNode>("fs_slot_anim"));
        }

        public bool TryGetValue(int featureId, out UiControl character)
        {
            return _characters.TryGetValue(featureId, out character);
        }

        public void Add(int featureId, UiControl character)
        {
            // The control is attached before it is recorded. A duplicate feature id makes
            // Dictionary.Add throw ArgumentException after the control was already added to the
            // container.
            _container.Value.AddChild(character);

            _characters.Add(featureId, character);
        }

        public void Clear(int characterId)
        {
            // The indexer throws KeyNotFoundException for an untracked id, and it does so before
            // anything is removed.
            _container.Value.RemoveChild(_characters[characterId], ComponentRemoveMode.Dispose);
            _characters.Remove(characterId);
        }

        public void Clear()
        {
            // Controls are detached before the dictionary is emptied, because RemoveCharacters
            // reads them from the dictionary's values.
            RemoveCharacters();
            _characters.Clear();
        }

        private void RemoveCharacters()
        {
            foreach (var character in _characters.Values)
            {
                _container.Value.RemoveChild(character, ComponentRemoveMode.Dispose);
            }
        }
    }
}
