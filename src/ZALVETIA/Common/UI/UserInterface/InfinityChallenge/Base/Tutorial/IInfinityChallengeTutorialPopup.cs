/*
 * Extends the IPopupV3 popup base with one parameterless LearnVideoOpen event.
 */
using Slots.Common.StagesBase;
using System;

namespace ZALVETIA.Common.UI.UserInterface.InfinityChallenge.Base.Tutorial
{
    public interface IInfinityChallengeTutorialPopup : IPopupV3<Monosyne.Unit>
    {
        event Action LearnVideoOpen;
    }
}
