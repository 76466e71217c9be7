/*
 * Picks the overlays for a large game icon from the game's info. A game in maintenance gets only
 * the maintenance overlay. Other games may first get a lock overlay, then at most one status
 * overlay chosen by a fixed priority, then a lock control showing the level type, then the
 * caller's dynamic overlays in order. After each awaited step, a cancelled token ends the method
 * so that no later overlays are added.
 */
using System.Globalization;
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
    public class BigIconOverlayController : OverlayController
    {
        public BigIconOverlayController(
            Game game,
            ISlotsManager pluginsManager,
            IUiControlFactory uiControlFactory,
            IContentProvider contentProvider,
            ICraftingSpecialItemBadgeFactory craftingBadgeFactory,
            IAlbumSpecialItemBadgeFactory specialItemBadgeFactory,
            ICollectiblesIconSettings collectiblesIconSettings,
            GameIconRemoteController gameIconRemoteController,
            IFeaturesErrorsEventStream featuresErrorsEventStream)
                          : base(game, pluginsManager, uiControlFactory, contentProvider,
                                 craftingBadgeFactory, specialItemBadgeFactory,
                                 collectiblesIconSettings, gameIconRemoteController, featuresErrorsEventStream)
        {
        }

        public override async Task AddOverlaysAsync(long slotId, IOverlayHolder overlayHolder,
                                                    System.Collections.Generic.IList<IconOverlay> dynamicOverlays, bool forceLocked, CancellationToken token)
        {
            var gameInfo = SlotsManager.GetGameInfo((int) slotId);
            // Maintenance returns at once, so the lock, status and dynamic overlays are all
            // skipped.
            if (gameInfo.maintenanceMode)
            {
                await AddOverlayAsync(overlayHolder, IconOverlay.Maintenance, token);
                return;
            }
            // This adds the Lock overlay through AddOverlayAsync. The lock control with the level
            // text is added separately further down.
            if (SlotsManager.IsLocked(gameInfo))
            {
                await AddOverlayAsync(overlayHolder, IconOverlay.Lock, token);
                if (token.IsCancellationRequested)
                {
                    return;
                }
            }
            // The status overlays form one else-if chain, so only the first match applies. The
            // order is featured and new, featured, VIP, new, pay to unlock, upcoming, then custom
            // label. For example, a featured game that is also VIP gets a featured overlay and
            // never EliteIcon.
            if (gameInfo.featureGame && gameInfo.newGame)
            {
                await AddOverlayAsync(overlayHolder, IconOverlay.OpenToAllAndNew, token);
                if (token.IsCancellationRequested)
                {
                    return;
                }
            }
            else if (gameInfo.featureGame)
            {
                // Only a true value picks OpenToAll. Any other value picks Featured.
                if (gameInfo.tallIconEnabled == true)
                {
                    await AddOverlayAsync(overlayHolder, IconOverlay.OpenToAll, token);
                }
                else
                {
                    await AddOverlayAsync(overlayHolder, IconOverlay.Featured, token);    
                }
                if (token.IsCancellationRequested)
                {
                    return;
                }
            }
            else if (gameInfo.vipEnabled)
            {
                await AddOverlayAsync(overlayHolder, IconOverlay.EliteIcon, token);
                if (token.IsCancellationRequested)
                {
                    return;
                }
            }
            else if (gameInfo.newGame)
            {
                await AddOverlayAsync(overlayHolder, IconOverlay.New, token);
                if (token.IsCancellationRequested)
                {
                    return;
                }
            }
            else if (gameInfo.readyForUnlockByMoney)
            {
                await AddOverlayAsync(overlayHolder, IconOverlay.PayToUnlock, token);
                if (token.IsCancellationRequested)
                {
                    return;
                }
            }
            else if (gameInfo.upcomming)
            {
                // Upcoming icons are made golden before the Comingsoon overlay is added.
                overlayHolder.MakeGolden();
                await AddOverlayAsync(overlayHolder, IconOverlay.Comingsoon, token);
                if (token.IsCancellationRequested)
                {
                    return;
                }
            }
            else if (gameInfo.customLabelEnabled && !gameInfo.featureGame)
            {
                // The custom label's asset id is passed along so the stamp can show that asset.
                await AddCustomStampOverlayAsync(overlayHolder, IconOverlay.CustomStamp, 
                    gameInfo.customLabelAssetId, token);
                if (token.IsCancellationRequested)
                {
                    return;
                }
            }

            // forceLocked lets the caller show the lock control even for an unlocked game, but
            // upcoming games never get it, even when locked.
            if ((SlotsManager.IsLocked(gameInfo) || forceLocked) && gameInfo.upcomming == false)
            {
                // The control is created from the name of the Lock overlay.
                var iconOverlayUi = await UiControlFactory
                    .CreateAndInitializeAsync<IconOverlayUiControl>(token, IconOverlay.Lock.ToString());
                // If the token was cancelled while the control was being created, the control has
                // not yet been handed to the holder, so it is disposed here.
                if (token.IsCancellationRequested)
                {
                    iconOverlayUi?.Dispose();
                    return;
                }
                
                // The level type id is formatted with the invariant culture so the text does not
                // change with the device locale.
                overlayHolder.AddLockOverlay(gameInfo.levelTypeId.ToString(CultureInfo.InvariantCulture),
                                             iconOverlayUi);
            }
            
            // The loop runs over a copy, so changes to the caller's list during the awaits cannot
            // break the enumeration.
            var dynamicOverlaysCopy = new System.Collections.Generic.List<IconOverlay>(dynamicOverlays);
            foreach (var overlayType in dynamicOverlaysCopy)
            {
                await AddOverlayAsync(overlayHolder, overlayType, token);
                if (token.IsCancellationRequested)
                {
                    return;
                }
            }
        }
    }
}
