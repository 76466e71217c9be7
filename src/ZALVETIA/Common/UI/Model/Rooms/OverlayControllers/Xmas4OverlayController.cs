/*
 * Big-icon overlay controller that keeps all of BigIconOverlayController's choices but drops three
 * overlay types at the AddOverlayAsync entry point: Comingsoon, OpenToAll and OpenToAllAndNew. The
 * base AddOverlaysAsync sends its status and dynamic overlays through AddOverlayAsync, and that
 * call reaches this override, so these types are filtered wherever they come from. Side effects
 * made before the call still happen. For example, an upcoming game is still made golden but shows
 * no Comingsoon overlay.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using ContentSystem;
using ZALVETIA.Common.UI.UserInterface.CollectiblesCommon;
using ZALVETIA.Common.UI.UserInterface.Crafting.SpecialItems;
using ZALVETIA.Common.UI.Model.Slot;
using ZALVETIA.Common.UserInterface.GameIconFactory;
using ZALVETIA.Common.UserInterface.GameIconFactory.SceneItems;
using Messaging.Events;
using Monosyne;
using Slots.Common.Analytics.EventStreaming;
using Slots.Common.Screen;

namespace ZALVETIA.Common.UI.Model.Rooms.OverlayControllers
{
    public class Xmas4OverlayController : BigIconOverlayController
    {
        /// <summary>
        /// The list is checked with a linear Contains over three entries, so the order of the
        /// entries does not matter.
        /// </summary>
        private readonly IReadOnlyList<IconOverlay> _disabledOverlays = new List<IconOverlay>
        {
            IconOverlay.Comingsoon,
            IconOverlay.OpenToAll,
            IconOverlay.OpenToAllAndNew
        };

        public Xmas4OverlayController(Game game, ISlotsManager pluginsManager, IUiControlFactory uiControlFactory,
                                      IContentProvider contentProvider, ICraftingSpecialItemBadgeFactory craftingBadgeFactory,
                                      IAlbumSpecialItemBadgeFactory specialItemBadgeFactory,
                                      ICollectiblesIconSettings collectiblesIconSettings, 
                                      GameIconRemoteController gameIconRemoteController,
                                      IFeaturesErrorsEventStream featuresErrorsEventStream)
                          : base(game, pluginsManager, uiControlFactory, contentProvider,
                                 craftingBadgeFactory, specialItemBadgeFactory, collectiblesIconSettings,
                                 gameIconRemoteController, featuresErrorsEventStream)
        {
        }

        private bool IsOverlayDisabled(IconOverlay type)
        {
            return _disabledOverlays.Contains(type);
        }

        /// <summary>
        /// A disabled type returns a completed task, so the base's cancellation check after the
        /// await still runs but nothing is added. A featured tall-icon game therefore gets no
        /// status overlay at all, and does not fall back to Featured.
        /// </summary>
        public override Task AddOverlayAsync(IOverlayHolder overlayHolder, IconOverlay type, CancellationToken token)
        {
            if (IsOverlayDisabled(type))
            {
                return Task.CompletedTask;
            }
            
            return base.AddOverlayAsync(overlayHolder, type, token);
        }
    }
}
