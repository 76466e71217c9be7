/*
 * Combines the rewind-one and rewind-all navigation contracts with next and previous clicks, the
 * selected challenge tab name, and adding or removing a loading challenge container as an
 * indicator.
 */
using ZALVETIA.Common.Model.UserCenter.ChallengeShowroom;
using ZALVETIA.Common.UserInterface.Widgets.SwipeTable;

namespace ZALVETIA.Common.UserInterface.UserCenter.ChallengeShowroom
{
    public interface INavigationAndLoadingControl : IRewindOneNavigationControl, IRewindAllNavigationControl
    {
        string SelectedChallengeTab { get; }

        void ClickNext();
        void ClickPrevious();

        void AddLoadingIndicator(ILoadingChallengeContainer loadingContainer);
        void RemoveLoadingIndicator();
    }
}
