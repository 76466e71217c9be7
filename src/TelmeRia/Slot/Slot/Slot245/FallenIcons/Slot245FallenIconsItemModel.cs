/*
 * Fixed per-iteration input to the fallen-icons processing. It holds that iteration's shared
 * fallen-icons data, its lock-it-link model (the empty model when no jackpot win is tied to the
 * iteration) and the multiplier applied to its removed icons.
 */
using TelmeRia.Shared.Slot.Components.FallenIcons;
using TelmeRia.Slot.Slot.Slot245.LockItLink;

namespace TelmeRia.Slot.Slot.Slot245.FallenIcons
{
    public class Slot245FallenIconsItemModel
    {
        #region Properties

        public FallenIconsItemModel FallenIcons { get; }
        public Slot245LockItLinkModel LockItLink { get; }
        public int WinMultiplier { get; }

        #endregion

        #region Ctors

        public Slot245FallenIconsItemModel ( FallenIconsItemModel fallenIcons,
            Slot245LockItLinkModel lockItLink,
            int winMultiplier )
        {
            FallenIcons = fallenIcons;
            LockItLink = lockItLink;
            WinMultiplier = winMultiplier;
        }

        #endregion
    }
}
