/*
 * Declares a year group container and the content it hosts. The container raises swipe and exit
 * events, carries a year index, switches badge states by direction, hides its content
 * asynchronously and returns content by type. IGroupContent receives the navigation-and-loading
 * control through InitializeData.
 */
using System;
using System.Threading.Tasks;
using Monosyne.Input;
using Monosyne.Scene.V3;

namespace ZALVETIA.Common.UserInterface.UserCenter.ChallengeShowroom.GroupByYear
{
    public interface IGroupContainer : IContainerRoot
    {
        event Action<SwipeDirection> SwipeContent;
        event Action Exited;

        int YearIndex { get; }

        void BadgeState_Static();
        void BadgeState_Up();
        void BadgeState_Down();
        void BadgeState_Left();
        void BadgeState_Right();

        Task HideContentAsync();

        T GetGroupContent<T>() where T: IGroupContent;
    }

    public interface IGroupContent : IContainerRoot
    {
        void InitializeData(INavigationAndLoadingControl rewardNavigationExecutor);
    }
}
