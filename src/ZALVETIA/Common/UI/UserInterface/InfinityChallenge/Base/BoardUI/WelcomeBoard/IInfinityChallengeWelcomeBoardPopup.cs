/*
 * Declares a welcome board popup with a Unit result, a reward layout holder and an initializer
 * taking the board reward and board type.
 */
namespace ZALVETIA.Common.UI.UserInterface.InfinityChallenge.Base.BoardUI.WelcomeBoard
{
    public interface IInfinityChallengeWelcomeBoardPopup : Slots.Common.StagesBase.IPopupV3<Monosyne.Unit>
    {
        #region Properties

        Monosyne.Scene.V3.Layout.LinearLayoutGroupNode RewardHolder { get; }
        #endregion

        #region Public functions

        void InitializeData(Slots.Common.Infinity.BoardReward reward, Slots.Common.Infinity.InfinityChallengeBoardType type);

        #endregion
    }
}
