/*
 * Disposable purchase benefit that sizes its states container for small or big icons and hands
 * that container out.
 */
using System;
using Monosyne.Scene.V3;

namespace ZALVETIA.Common.UI.UserInterface.Popups.PurchaseSuccessfulPopup
{
    public interface IPurchaseBenefit: IDisposable
    {
        void SizeStatesContainer_SmallIcon();
        void SizeStatesContainer_BigIcon();

        ContainerNode ExtractContainer();
    }
}
