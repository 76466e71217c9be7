/*
 * Declares a reward challenge container organized by year. It exposes the current year index and a
 * YearChanged event, and swipes years up or down. It removes the current group container
 * asynchronously, adds a new one and disposes the old one. IsGroupContainerPresent reports whether
 * one is held.
 */
using ZALVETIA.Common.UI.UserInterface.UserCenter.ChallengeShowroom;
using System;
using System.Threading.Tasks;

namespace ZALVETIA.Common.UserInterface.UserCenter.ChallengeShowroom.GroupByYear
{
    public interface IGroupChallengeContainer : IRewardChallengeContainer
    {
        event Action<int> YearChanged;
        int CurrentYearIndex { get; }
        
        void EnableNavigation();
        Task RemoveCurrentGroupContainerAsync();
        void AddNewGroupContainer(IGroupContainer groupContainer);
        void DisposeOldGroupContainer();
        void YearSwipeUp();
        void YearSwipeDown();

        bool IsGroupContainerPresent { get; }
    }
}
