/*
 * Declares tutorial and close button events, which the map screen inherits.
 */
using System;

namespace ZALVETIA.Common.UI.UserInterface.InfinityChallenge.Base
{
    public interface IInfinityChallengeScreen
    {
        #region Events

        event Action TutorialButtonClicked;
        event Action CloseButtonClicked;

        #endregion
    }
}
