/*
 * Tracks which positions on the regular reel engine already hold a sticky wild and creates
 * entities only for new ones. Synchronize never removes positions. Dropping stickies goes through
 * Clear, which removes every sticky icon entity from the engine and empties the list.
 */
using System.Collections.Generic;
using TelmeRia.Core;
using TelmeRia.Core.BaseGame;
using TelmeRia.Shared.Slot.ReelEngineInfra;

namespace TelmeRia.Slot.Slot.Slot190
{
    public class Slot190StickyIconController
    {
        private readonly int _stickyIconId;
        private readonly ReelEngine _regularEngine;
        private readonly List<IconIndex> _stickedIcons = new List<IconIndex>();

        public Slot190StickyIconController(ReelEngine regularEngine, int stickyIconId)
        {
            _regularEngine = regularEngine;
            _stickyIconId = stickyIconId;
        }

        public void Synchronize(IEnumerable<IconIndex> iconIndexes)
        {
            foreach (IconIndex index in iconIndexes)
            {
                // Contains relies on IconIndex equality. Repeats within one call are also skipped,
                // because the list is updated before the next item is checked.
                if (!_stickedIcons.Contains(index))
                {
                    _stickedIcons.Add(index);
                    Add(index);
                }
            }
        }

        private void Add(IconIndex index)
        {
            _regularEngine.CreateStickyWildIconEntity(index.Reel, index.Line, _stickyIconId);
        }

        public void Clear()
        {
            // The engine call is skipped when nothing was added through this controller.
            if (_stickedIcons.Count == 0)
                return;

            _regularEngine.EntitiesEngine.RemoveAllStickyIconEntities();
            _stickedIcons.Clear();
        }
    }
}
