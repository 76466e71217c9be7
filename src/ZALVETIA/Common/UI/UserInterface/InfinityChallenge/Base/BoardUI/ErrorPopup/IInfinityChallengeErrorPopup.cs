/*
 * Declares an error popup with a Unit result that is given the challenge name.
 */
namespace ZALVETIA.Common.UI.UserInterface.InfinityChallenge.Base.BoardUI.ErrorPopup
{
    public interface IInfinityChallengeErrorPopup : Slots.Common.StagesBase.IPopupV3<Monosyne.Unit>
    {
        #region Public functions

        void InitializeInfo(string challengeName);
        
        #endregion
    }
}
