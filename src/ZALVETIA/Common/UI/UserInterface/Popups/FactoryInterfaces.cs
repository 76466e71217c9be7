/*
 * Declares a purchase-success popup fed a read-only list of purchase benefits, and a factory that
 * returns tutorial pages by index.
 */
using Monosyne;
using Monosyne.Scene.V2;
using Monosyne.Scene.V3;
using Monosyne.Scene.V3.Widgets;
using ZALVETIA.Common.UI.UserInterface.Popups.PurchaseSuccessfulPopup;
using Slots.Common.Models;
using Slots.Common.Scene;
using Slots.Common.Screen;
using Slots.Common.StagesBase;

namespace ZALVETIA.Common.UI.UserInterface.Popups
{
    public interface ICustomPurchaseSuccessfulPopup : IPopupV3<Unit>
    {
        void AddPurchaseBenefits(System.Collections.Generic.IReadOnlyList<IPurchaseBenefit> purchaseBenefits);
    }

    public interface ITutorialPageFactory
    {
        /// <summary>
        /// T must derive from ScrollItemUiControl, and the caller picks the concrete page type.
        /// </summary>
        T GetPage<T>(int index) where T : ScrollItemUiControl;
    }
}
