/*
 * Declares an extra picks payment popup with an int result. It exposes its content control, a buy
 * button event and setters for coins, cost, extra picks count, benefit icons and background.
 */
using System;

namespace ZALVETIA.Common.UI.UserInterface.ExtraPicks
{
    public interface IExtraPicksPaymentPage : Slots.Common.StagesBase.IPopupV3<int>
    {
        #region Properties

        Slots.Common.Screen.UiControl Content { get; }

        #endregion

        #region Events

        event Action BuyBtnClicked;

        #endregion

        #region Public functions

        void AddBenefitIcons(ZALVETIA.Common.UserInterface.BenefitIcons.BenefitIconsUiControl benefitIcons);

        void SetCoinsValue(double quantity);

        void SetCost(double cost);

        /// <summary>
        /// Takes an int, unlike the double coin and cost setters.
        /// </summary>
        void SetExtraPicksValue(int value);

        /// <summary>
        /// Задать фон попапа
        /// </summary>
        /// <param name="imageNode"> Изображение фона </param>
        void SetBg(Slots.Common.Models.WebImageNode imageNode);

        #endregion
    }
}
