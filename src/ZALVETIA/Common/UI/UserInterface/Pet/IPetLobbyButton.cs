/*
 * Pet lobby button that extends IFeatureLobbyButton with timer, club level, treat point and error
 * state setters.
 */
using System;
using ZALVETIA.Common.UI.UserInterface.Lobby.Items;

namespace ZALVETIA.Common.UI.UserInterface.Pet
{
    public interface IPetLobbyButton : IFeatureLobbyButton
    {
        void SetTimerStateOn(bool value);

        void UpdateTimer(TimeSpan timeSpan);

        void UpdatePromoMilestoneTimer(TimeSpan timeSpan);

        void SetClubLevel(int userLevel, int maxLevel);

        void SetTreatPoints(int treatPoints);

        void SetErrorState();
    }
}
