/*
 * Declares the deposit box screens, each a content view with a Unit result. The main screen takes
 * cost, old cost, seed multiplier, balance and promocode values through setters and methods, and
 * it reports close and confirm presses. A try-again screen, initialized with a confirmation state,
 * and a finish-collect screen with a collect event cover the follow-up steps.
 */
using System;
using Monosyne;
using Slots.Common.StagesBase;

namespace ZALVETIA.Common.UserInterface.DepositBox
{
    /// <summary>
    /// The members are lowercase, so ToString on them yields exactly these spellings.
    /// </summary>
    public enum DepositBoxConfirmationScreenState
    {
        unsuccessful,
        successful
    }

    public interface IDepositBoxTryAgainScreen : IContentViewWithResult<Unit>
    {
        event Action OnConfirmationPressed;
        event Action OnClosePressed;
		void Init(DepositBoxConfirmationScreenState state);
        void OpenPopup();
    }

    public interface IDepositBoxFinishCollectScreen : IContentViewWithResult<Unit>
    {
        event Action CollectClicked;
    }

    public interface IDepositBoxScreen : IContentViewWithResult<Unit>
    {
        event Action ClosePressed;
        event Action ConfirmPressed;

        double SeedMultiplier { set; }
        double Cost { set; }
        double OldCost { set; }

        /// <summary>
        /// promoMultiplier is optional and becomes 0 when omitted.
        /// </summary>
        void SetBalance(double balance, double balanceWithPromotion, double promoMultiplier = 0);
        void SetAppliedPromocode(double promocodeValue);
        void ChooseLayoutView(double oldCost, double promocodeDiscount, double promoMultiplier);

        void ImprovedBanner_Show();

        /// <summary>
        /// The Root_ members take no arguments, so the variant is chosen by which method the caller
        /// invokes.
        /// </summary>
        void Root_IntroductionPopup();
        void Root_MaxedOutPopup();
        void Root_MaxedOutPopupPromo();
        void Root_SavedPopup();
        void Root_SavedPopupSale();
        void Root_SavedPopupPromo();
        void Root_SavedPopupDoubleSeedPromo();
        void Root_MaxedOutPopupDoubleSeedPromo();
        void Root_DoubleSeedPromoPopupPromo();
        void Root_MaxedOutDoubleSeedPromoPopupPromo();
        void Root_MaxedOutPopupSale();
    }
}
