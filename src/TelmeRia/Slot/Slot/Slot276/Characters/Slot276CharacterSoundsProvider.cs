/*
 * Builds one sound holder controller per feature id when constructed, and serves them either by id
 * or as a list. Construction does not touch the scene, because each controller resolves its node
 * only when its sound is first played or stopped.
 */
using TelmeRia.Slot.Scene;
using Slots.Common.Utils;
using System.Collections.Generic;
using System.Linq;

namespace TelmeRia.Slot.Slot.Slot276.Characters
{
    public class Slot276CharacterSoundsProvider
    {
        private readonly ISlotSceneProvider _slotSceneProvider;
        /// <summary>
        /// The id list is read only once, while FindSounds runs in the constructor.
        /// </summary>
        private readonly List<int> _featureIds;
        private readonly IDictionary<int, Slot276CharacterSoundHolderController> _characterSounds = new Dictionary<int, Slot276CharacterSoundHolderController>();

        public Slot276CharacterSoundsProvider(List<int> featureIds, ISlotSceneProvider slotSceneProvider)
        {
            _slotSceneProvider = slotSceneProvider;
            _featureIds = featureIds;
            FindSounds();
        }

        private void FindSounds()
        {
            foreach (var id in _featureIds)
            {
                // A duplicate id in the list makes Dictionary.Add throw ArgumentException during
                // construction.
                _characterSounds.Add(id, new Slot276CharacterSoundHolderController(id, _slotSceneProvider));
            }
        }

        public Slot276CharacterSoundHolderController GetSoundHolderControllerById(int id)
        {
            // Throws KeyNotFoundException for any id that was not in the constructor's list.
            return _characterSounds[id];
        }

        public IList<Slot276CharacterSoundHolderController> GetSoundHolderControllers()
        {
            // ToList returns a new list, so callers can change it without affecting the stored
            // controllers.
            return _characterSounds.Values.ToList();
        }
    }
}
