/*
 * Declares a completion popup that is generic over its result; Unit here is the interface's own
 * type parameter, not a fixed type.
 */
namespace ZALVETIA.Common.UI.UserInterface.InfinityChallenge.Base.BoardUI.MissionComplete
{
    public interface IInfinityChallengeCompleteMissionPopup<Unit> : Slots.Common.StagesBase.IPopupV3<Unit>
    {
        #region Public functions

        void InitializeData(string imageUrl, string name, string missionType, ZALVETIA.Common.Model.Challenges.IChallengesImageManager imageManager);
        #endregion
    }
}
