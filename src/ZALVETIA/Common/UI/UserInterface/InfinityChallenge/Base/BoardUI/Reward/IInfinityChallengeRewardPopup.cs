/*
 * Declares a reward popup with a Unit result, an animation container, a collect event and methods
 * to activate its button and close it.
 */
using System;

namespace ZALVETIA.Common.UI.UserInterface.InfinityChallenge.Base.BoardUI.Reward
{
    public interface IInfinityChallengeRewardPopup : Slots.Common.StagesBase.IPopupV3<Monosyne.Unit>
    {
        #region Properties

        Monosyne.Scene.V3.ContainerNode AnimationHolder { get; }

        #endregion

        #region Events

        /// <summary>
        /// Кнопка "Забрать бонус" нажата
        /// </summary>
        event Action CollectClicked;

        #endregion

        #region Public functions

        void SetActivateButtonState();

        void ClosePopup();

        #endregion
    }
}
