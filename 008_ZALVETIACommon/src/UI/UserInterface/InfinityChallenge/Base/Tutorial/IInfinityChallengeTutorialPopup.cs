using ZALVETIA.Common.UI.Models.InfinityChallenge;
using Slots.Common.StagesBase;
using static ZALVETIA.Common.UI.LayoutConstants;
using ZALVETIA.Common.UI.UserInterface.InfinityChallenge.Base.Tutorial.Items;
using System;

namespace ZALVETIA.Common.UI.UserInterface.InfinityChallenge.Base.Tutorial
{
    /// <summary>
    /// Tutorial popup for the infinity challenge; it completes with no result value, since its
    /// result type is Monosyne.Unit.
    /// </summary>
    public interface IInfinityChallengeTutorialPopup : IPopupV3<Monosyne.Unit>
    {
        /// <summary>
        /// Raised when the player asks to open the learning video from the tutorial.
        /// </summary>
        event Action LearnVideoOpen;
    }
}
