/*
 * Sticky UI addressed by position: prepares positions, shows fireworks and explodes by level,
 * sets, updates and unsticks icons, supplies win actions and sounds, and resets.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using Monosyne.Actions.Interval;

namespace TelmeRia.Slot.Slot.Slot269.Sticky
{
    public interface ISlot269StickyUiControl
    {
        void Initialize();
        void PrepareStickyIcons(IList<int> positions);
        void ShowFirework(int position, int level);
        Task ExplodeAsync(int position, int level);
        void UnstickIcon(int position, bool premium);
        /// <summary>
        /// Six inputs: position and value, plus animated, premium, jackpot and updated to vary how
        /// the icon is set.
        /// </summary>
        void SetStickyIcon(
            int position,
            double value,
            bool animated,
            bool premium,
            int jackpot,
            bool updated);
        void UpdateStickyIcon(int position, double value, bool premium);
        AbstractIntervalAction GetWinAction(int position, bool premium, int jackpotId, bool updated);
        AbstractIntervalAction GetWinSound(bool premium);
        void PlayLandingSound();
        void PlayUpdateSound();
        void ResetAll();
    }
}
