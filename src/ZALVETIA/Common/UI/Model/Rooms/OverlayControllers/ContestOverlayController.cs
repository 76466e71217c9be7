/*
 * Overlay controller for contest icons. It keeps the base OverlayController behaviour but makes
 * three overlay kinds do nothing: album, crafting and custom stamp. Each override returns a task
 * that is already completed and never touches the holder, so any caller awaiting it continues at
 * once and nothing is added through these methods. All constructor dependencies go straight to the
 * base class unchanged.
 */
using System.Threading;
using System.Threading.Tasks;
using Monosyne;
using Slots.Common.Analytics.EventStreaming;
using Slots.Common.Screen;
using ContentSystem;
using ZALVETIA.Common.UI.Model.Slot;
using ZALVETIA.Common.UI.UserInterface.CollectiblesCommon;
using ZALVETIA.Common.UI.UserInterface.Crafting.SpecialItems;
using ZALVETIA.Common.UserInterface.GameIconFactory;
using ZALVETIA.Common.UserInterface.GameIconFactory.SceneItems;

namespace ZALVETIA.Common.UI.Model.Rooms.OverlayControllers
{
    public class ContestOverlayController : OverlayController
    {
        public ContestOverlayController(Game game,
                                        ISlotsManager slotsManager,
                                        IUiControlFactory uiControlFactory,
                                        IContentProvider contentProvider,
                                        ICraftingSpecialItemBadgeFactory craftingBadgeFactory,
                                        IAlbumSpecialItemBadgeFactory albumBadgeFactory,
                                        ICollectiblesIconSettings collectiblesIconSettings,
                                        GameIconRemoteController gameIconRemoteController,
                                        IFeaturesErrorsEventStream featuresErrorsEventStream)
        : base(game, slotsManager, uiControlFactory, contentProvider,
               craftingBadgeFactory, albumBadgeFactory, collectiblesIconSettings, gameIconRemoteController, featuresErrorsEventStream)
        {
        }

        /// <summary>
        /// The holder, overlay type and token are ignored. Cancellation has no effect because no
        /// work is started.
        /// </summary>
        protected override Task AddAlbumOverlayAsync(IOverlayHolder overlayHolder, IconOverlay type, CancellationToken token)
        {
            return Task.CompletedTask;
        }

        /// <summary>
        /// Crafting overlays are dropped in the same way as album overlays.
        /// </summary>
        protected override Task AddCraftingOverlayAsync(IOverlayHolder overlayHolder, IconOverlay type, CancellationToken token)
        {
            return Task.CompletedTask;
        }

        /// <summary>
        /// The asset id goes unused as well, so this call adds no stamp to the holder.
        /// </summary>
        protected override Task AddCustomStampOverlayAsync(IOverlayHolder overlayHolder, IconOverlay type,
                                                           long assetId, CancellationToken token)
        {
            return Task.CompletedTask;
        }
    }
}
