/*
 * Declares the mission popup, which closes with an InfinityChallengeMissionPopupCloseResult. It
 * raises use and buy skip card events and switches between content, mega, regular, buy skip and
 * skip states. It is filled through InitializeData with the mission and the skip card count.
 */
using System;
using System.Threading.Tasks;

namespace ZALVETIA.Common.UI.UserInterface.InfinityChallenge.Base.BoardUI.Mission
{
    public interface IInfinityChallengeMissionPopup : Slots.Common.StagesBase.IPopupV3<InfinityChallengeMissionPopupCloseResult>
    {
        #region Properties

        /// <summary>
        /// Nullable, so an implementation may report no fade amount at all.
        /// </summary>
        float?                                FadeAmount { get; }

        #endregion

        #region Events

        event Action UseSkipCardClicked;
        event Action BuySkipCardClicked;

        #endregion

        #region Public functions

        void DisableButton();

        void EnableButton();

        Task CrumbleCard();

        void ClosePopup();

        void SwitchToContentState();

        void SwitchToMegaState();

        void SwitchToRegularState();

        void SwitchToBuySkipState(Slots.Common.Lobby.Model.Payments.SkipCardCurrencyInfo currencyInfo);

        void SwitchToSkipState();

        void InitializeData(Slots.Common.API.Model.InfinityChallenge.MissionInfo missionInfo, int skipMissionCardsCount, bool showTooltip = false);

        void UpdateSkipCardCount(int skipMissionCardsCount);
        #endregion
    }
}
