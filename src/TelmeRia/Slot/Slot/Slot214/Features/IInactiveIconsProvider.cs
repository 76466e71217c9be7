/*
 * Exposes lists of active and inactive icon ids, a filtering flag, and an event for resetting
 * inactive icons.
 */
using System;
using System.Collections.Generic;

namespace TelmeRia.Slot.Slot.Slot214.Features {
    public interface IInactiveIconsProvider {
        event Action ResetInactiveIcons;
        List<int> ActiveIcons { get; }
        List<int> InactiveIcons { get; }
        bool IsFilteringActive { get; }
    }
}
