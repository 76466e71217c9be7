/*
 * Checks whether the external bonus game screen assets for the current slot are already downloaded
 * and starts preloading them if not. This happens during initialization, before the bonus screen
 * is needed.
 */
using ZALVETIA.Common.UI.UserInterface.ExternalBonusGame.Bonus283;
using TelmeRia.Shared.Slot;
using TelmeRia.Slot.Components;
using Slots.Common.RemoteResource.Assets;
using Slots.Common.RemoteResource.Assets.Model;

namespace TelmeRia.Slot.Slot.Slot283
{
    public class Bonus283ManuallyResourcesLoaderComponent : SlotComponent
    {
        private readonly IRemoteLazyAssetsCommander _lazyAssetsCommander;
        private readonly ICurrentSlotIdStorage _currentSlotIdStorage;

        public Bonus283ManuallyResourcesLoaderComponent(IRemoteLazyAssetsCommander lazyAssetsCommander, ICurrentSlotIdStorage currentSlotIdStorage)
        {
            _lazyAssetsCommander = lazyAssetsCommander;
            _currentSlotIdStorage = currentSlotIdStorage;
        }

        public override void Initialize()
        {
            base.Initialize();
            // Runs after base initialization, so the download check happens each time the
            // component is initialized.
            StartLoadingExternalBonusResources();
        }

        private void StartLoadingExternalBonusResources()
        {
            // The check and the preload use the same asset type, control type and slot id, so the
            // preload fetches exactly what the check found missing.
            if (!_lazyAssetsCommander.IsDownloadedUiControl<Bonus283ScreenUiControl>(
                    RemoteAssetsType.ExternalBonusGame, _currentSlotIdStorage.CurrentSlotId))
            {
                _lazyAssetsCommander.Preload<Bonus283ScreenUiControl>(
                    RemoteAssetsType.ExternalBonusGame, _currentSlotIdStorage.CurrentSlotId);
            }
        }
    }
}
