using Autofac;
using Monosyne;
using Monosyne.Scene.Common.PopupTooltip;
using Monosyne.Scene.V3;
using Monosyne.Scene.V3.Helpers;
using Monosyne.Scene.V3.Widgets;
using ZALVETIA.Common.UI.Common.Infinity;
using ZALVETIA.Common.UI.Helpers;
using ZALVETIA.Common.UI.Helpers.GamePanel.InfinityChallange;
using ZALVETIA.Common.UI.ResourceHolders;
using ZALVETIA.Common.UI.UserInterface.Challenges;
using ZALVETIA.Common.UI.UserInterface.Narrow.General;
using ZALVETIA.Common.UI.UserInterface.Popup2;
using Slots.Common.StagesBase;
using Slots.Network.Controllers.Menu.Contests.SpecialContest;
using System;
using static ZALVETIA.Common.UI.LayoutConstants;
using ZALVETIA.Common.UI.UserInterface.Toaster;
using Monosyne.Scene.V3.Layout;
using ZALVETIA.Common.UI.Models.InfinityChallenge;
using ZALVETIA.Common.UI.UserInterface.Csm.InfinityChallengeCsm;
using static ZALVETIA.Common.UI.Resources;

namespace ZALVETIA.Common.UI.UserInterface.InfinityChallenge.InfinityGame
{
    /// <summary>
    /// Indicator screen for the board game challenge; it adds a skip action to the common
    /// challenges indicator contract.
    /// </summary>
    public interface IBoardGameChallengeIndicatorScreen : IChallengesIndicatorScreen
    {
        /// <summary>
        /// Raised when the skip control is clicked; subscribers decide what skipping means for the
        /// challenge flow.
        /// </summary>
        event Action OnSkipClicked;
    }
}
