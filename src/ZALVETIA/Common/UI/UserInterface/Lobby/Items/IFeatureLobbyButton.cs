/*
 * Disposable lobby button contract. It exposes its container and button nodes plus five state
 * setters: loading, ready, complete, maintenance and locked.
 */
using Monosyne.Scene.V3;
using Monosyne.Scene.V3.Widgets;
using System;

namespace ZALVETIA.Common.UI.UserInterface.Lobby.Items
{
    public interface IFeatureLobbyButton : IDisposable
    {
        ContainerNode Node { get; }

        ButtonNode Button { get; }

        void SetLoadingState();

        void SetReadyState();

        void SetCompleteState();

        void SetMaintenanceState();

        void SetLockedState();
    }
}
