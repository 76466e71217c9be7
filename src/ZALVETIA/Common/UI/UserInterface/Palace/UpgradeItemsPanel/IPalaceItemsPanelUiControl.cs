/*
 * Disposable upgrade items panel contract. Callers insert and remove item controls and block or
 * unblock the panel. Showing or hiding the panel, and switching items between in-progress and
 * completed states, are awaitable calls that take a CancellationToken.
 */
using Monosyne.Scene.V3.Widgets;
using ZALVETIA.Common.UI.UserInterface.Palace.UiComponents;
using Slots.Common.Screen;
using System;
using System.Threading.Tasks;
using System.Threading;

namespace ZALVETIA.Common.UI.UserInterface.Palace.UpgradeItemsPanel
{
    public interface IPalaceItemsPanelUiControl : IDisposable
    {
        bool ItemsHolderActive { get; }

        event Action OnItemsActiveChanged;
        ButtonNode ClosePanelButton { get; }
        bool PanelIsOpened { get; }

        void InsertItem(LayoutElementUiControl item);
        void RemoveItem(LayoutElementUiControl item);

        Task ShowPanelAsync(CancellationToken token);
        Task HidePanelAsync(CancellationToken token);

        Task ShowItemsInProgressState(CancellationToken token);
        Task ShowItemsCompletedState(CancellationToken token);

        void BlockPanel();
        void UnblockPanel();
    }
}
