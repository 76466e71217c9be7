/*
 * Defines bit flags for which bonus buttons are active, and the contract for the user center
 * behavior that picks and switches between those buttons.
 */
using System;
using System.Collections.Generic;
using Monosyne;

namespace ZALVETIA.Common.UI.UserInterface.UserCenter.BonusButtons
{
    /// <summary>
    /// Each of the four bonus kinds takes one bit and the named combinations are unions of those
    /// bits, e.g. TtbSbActive = 1 | 2 = 3 and AllActive = 1 | 2 | 4 | 8 = 15.
    /// </summary>
    [Flags]
    public enum BonusButtonsBehaviorFlags
    {
        None = 0,
        TtbActive = 1 << 0,
        SbActive = 1 << 1,
        TtbSbActive = TtbActive | SbActive,
        AwmActive = 1 << 2,
        TtbAwmActive = TtbActive | AwmActive,
        SbAwmActive = SbActive | AwmActive,
        TtbSbAwmActive = TtbActive | SbActive | AwmActive,
        GwActive = 1 << 3,
        TtbGwActive = TtbActive | GwActive,
        SbGwActive = SbActive | GwActive,
        TtbSbGwActive = TtbActive | SbActive | GwActive,
        AwmGwActive = AwmActive | GwActive,
        TtbAwmGwActive = TtbActive | AwmActive | GwActive,
        SbAwmGwActive = SbActive | AwmActive | GwActive,
        AllActive = TtbActive | SbActive | AwmActive | GwActive
    }

    public interface IUserCenterBonusButtonsBehavior : IDisposable
    {
        event Action Elapsed;

        /// <summary>
        /// Returns an index into the given list of buttons, choosing which button is the default.
        /// </summary>
        int GetDefaultButtonIndex(IList<UserCenterBonusButtonItemLayout> buttons);

        /// <summary>
        /// The switcher runs on the supplied frame pulse; ResetButtonSwitcher and the Elapsed event
        /// make up the rest of its lifecycle.
        /// </summary>
        void InitButtonSwitcher(IFramePulse framePulse);

        void ResetButtonSwitcher();
    }
}
