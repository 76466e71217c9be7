/*
 * Christmas challenges map popup contract that supports back navigation and orientation changes,
 * with a close area button, a way to close the map, and setup from completion counts per challenge
 * type plus a doubled reward flag.
 */
using Slots.Common.API.Model.Challenges;
using Slots.Common.Navigation;
using Slots.Common.StagesBase;
using System.Collections.Generic;
using Monosyne;
using Monosyne.Scene.V3.Widgets;

namespace ZALVETIA.Common.UserInterface.Challenges
{
    public interface IXmasChallengesMapPopup : IPopupV3<Unit>, INavigationBackSupport, IChangeOrientationSupport
    {
        ButtonNode CloseArea { get; }
        void CloseMap();
        void InitMapObjects(IReadOnlyDictionary<ChallengeType, int> challengesCompletions, bool isDoubledReward);
    }
}
