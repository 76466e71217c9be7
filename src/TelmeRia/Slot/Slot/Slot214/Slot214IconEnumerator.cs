/*
 * Wraps the default icon enumerator: while the inactive-icons provider has filtering on, any icon
 * it lists as inactive is replaced by a random active icon. Each replacement is stored by reel and
 * position, so the same spot returns the same substitute on later calls. The store is emptied when
 * the provider raises ResetInactiveIcons.
 */
using ReelsEngine;
using System.Linq;
using System.Collections.Generic;
using TelmeRia.Shared.Slot.SlotCommon;
using TelmeRia.Slot.Slot.Slot214.Features;

namespace TelmeRia.Slot.Slot.Slot214
{
    public class Slot214IconEnumerator : DefaultIconEnumerator
    {
        private readonly IInactiveIconsProvider _inactiveIconsProvider;
        private readonly System.Random _random = new System.Random();
        private readonly List<ReplaceableIcon> _storedFakeIcons = new List<ReplaceableIcon>();
        private readonly ReplaceableIconFactory _iconFactory = new ReplaceableIconFactory(Slot214Constants.ReelCount);

        public Slot214IconEnumerator(int reelCount, int lineCount,
            IInactiveIconsProvider inactiveIconsProvider) :
            base(reelCount, lineCount)
        {
            _inactiveIconsProvider = inactiveIconsProvider;
            _inactiveIconsProvider.ResetInactiveIcons += OnResetInactiveIcons;
        }

        public override int GetNext(int reelIndex, uint enumerationIndex)
        {
            int iconId = base.GetNext(reelIndex, enumerationIndex);
            // With filtering off the base icon is returned unchanged, even if it is listed as
            // inactive.
            if (_inactiveIconsProvider.IsFilteringActive && _inactiveIconsProvider.InactiveIcons.Contains(iconId))
            {
                return GetActiveIcon(reelIndex, enumerationIndex);
            }
            return iconId;
        }

        private int GetActiveIcon(int reel, uint index)
        {
            // Reuses an earlier substitute for this reel and position, so one spot does not
            // flicker between different random icons.
            if (_storedFakeIcons.Any(x => x.ReelId == reel && x.LineId == index))
            {
                return _storedFakeIcons.First(x => x.ReelId == reel && x.LineId == index).IconId;
            }
            // ActiveIcons must hold at least one id: for an empty list Next returns 0 and the
            // indexer throws.
            int randomIndex = _random.Next(_inactiveIconsProvider.ActiveIcons.Count);
            int activeIconId = _inactiveIconsProvider.ActiveIcons[randomIndex];
            _storedFakeIcons.Add(_iconFactory.Create(reel, (int)index, activeIconId));
            return activeIconId;
        }

        private void OnResetInactiveIcons()
        {
            _storedFakeIcons.Clear();
        }
    }
}
