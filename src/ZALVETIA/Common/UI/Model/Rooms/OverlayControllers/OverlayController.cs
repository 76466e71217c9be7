/*
 * Adds badge overlays to a lobby game tile. AddOverlaysAsync reads the game's info from the slots
 * manager, picks the fixed overlays that apply in a set order, and then adds the caller's dynamic
 * overlays. Every overlay except the lock goes through the public AddOverlayAsync, which sends it
 * to the album, crafting or generic builder; each builder ends in the private helper that awaits
 * the node and attaches it unless the token was cancelled. The lock icon is built inline and
 * attached through AddLockOverlay. ShowLockAnimationAsync keeps the last lock animation in a
 * single field that all its calls share.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.Threading;
using System.Threading.Tasks;
using ContentSystem;
using ZALVETIA.Common.UI.Model.Reelpedia;
using ZALVETIA.Common.UI.Model.Slot;
using ZALVETIA.Common.UI.UserInterface.CollectiblesCommon;
using ZALVETIA.Common.UI.UserInterface.Crafting.SpecialItems;
using ZALVETIA.Common.UserInterface.GameIconFactory;
using ZALVETIA.Common.UserInterface.GameIconFactory.SceneItems;
using Messaging.Events;
using Monosyne;
using Monosyne.Components;
using Monosyne.Content;
using Monosyne.Ext;
using Monosyne.Scene.V3;
using Slots.Common.Analytics.EventStreaming;
using Slots.Common.Analytics.EventStreaming.Events;
using Slots.Common.API.Model.Crafting;
using Slots.Common.Screen;
using XLog;

namespace ZALVETIA.Common.UI.Model.Rooms.OverlayControllers
{
    /// <summary>
    /// Default overlay rules for lobby tiles. Unlike the large-tile variant, several badges can
    /// stack on one tile.
    /// </summary>
    public class OverlayController : IOverlayController
    {
        /// <summary>
        /// Static and shared by all instances; only the catch in AddOverlaysAsync writes to it.
        /// </summary>
        private static readonly Logger Log = LogManager.Default.GetLogger("OverlayController");
        
        /// <summary>
        /// Used only by SetSlotId, to build its debug text node.
        /// </summary>
        private readonly Game _game;
        /// <summary>
        /// Protected so that derived controllers overriding the virtual methods can reach the slots
        /// manager and control factory.
        /// </summary>
        protected readonly ISlotsManager SlotsManager;
        protected readonly IUiControlFactory UiControlFactory;
        /// <summary>
        /// Read only by SetSlotId, which loads the "Common" content for the debug font.
        /// </summary>
        private readonly IContentProvider _contentProvider;
        private readonly ICraftingSpecialItemBadgeFactory _craftingBadgeFactory;
        private readonly IAlbumSpecialItemBadgeFactory _albumBadgeFactory;
        private readonly ICollectiblesIconSettings _collectiblesIconSettings;
        private readonly GameIconRemoteController _gameIconRemoteController;
        private readonly IFeaturesErrorsEventStream _featuresErrorsEventStream;
        /// <summary>
        /// One field per controller, not per holder, so a later ShowLockAnimationAsync call for
        /// another tile detaches the node attached by the previous call.
        /// </summary>
        private LobbyLockOverlayUiControl _lockOverlay;

        /// <summary>
        /// Stores the dependencies as given, with no null checks.
        /// </summary>
        public OverlayController(Game game,
                                 ISlotsManager slotsManager,
                                 IUiControlFactory uiControlFactory,
                                 IContentProvider contentProvider,
                                 ICraftingSpecialItemBadgeFactory craftingBadgeFactory,
                                 IAlbumSpecialItemBadgeFactory albumBadgeFactory,
                                 ICollectiblesIconSettings collectiblesIconSettings,
                                 GameIconRemoteController gameIconRemoteController,
                                 IFeaturesErrorsEventStream featuresErrorsEventStream)
        {
            _game = game;
            SlotsManager = slotsManager;
            UiControlFactory = uiControlFactory;
            _contentProvider = contentProvider;
            _craftingBadgeFactory = craftingBadgeFactory;
            _albumBadgeFactory = albumBadgeFactory;
            _collectiblesIconSettings = collectiblesIconSettings;
            _gameIconRemoteController = gameIconRemoteController;
            _featuresErrorsEventStream = featuresErrorsEventStream;
        }

        /// <summary>
        /// Never throws. Cancellation ends it quietly, and any other exception is logged and
        /// reported. If gameInfo is null, reading gameInfo.newGame throws, and the report then
        /// contains "Is gameInfo null: True". A null dynamicOverlays list makes the List
        /// constructor throw, and that is reported in the same way.
        /// </summary>
        public virtual async Task AddOverlaysAsync(long slotId, IOverlayHolder overlayHolder,
                                                   IList<IconOverlay> dynamicOverlays,
                                                   bool forceLocked,
                                                   CancellationToken token)
        {
            // Built up step by step so that the error report shows how far the method got, for
            // example whether the game info was missing.
            var logsString = $"SlotId: {slotId}, overlayHolder is null: {overlayHolder == null}, forceLocked: {forceLocked}. ";
            
            // The try covers every step, so a failure part way through leaves the overlays already
            // attached in place and adds nothing more.
            try
            {
                // Slot id 0 always gets the golden coming-soon look, with no game info lookup.
                if (slotId == 0) // unreal slots
                {
                    overlayHolder.MakeGolden();
                    await AddOverlayAsync(overlayHolder, IconOverlay.Comingsoon, token);
                    // Returning here means an unreal slot gets no title ribbon, lock or dynamic
                    // overlays.
                    return;
                }

                // SlotsManager.IsLocked reads this same gameInfo object further down.
                var gameInfo = SlotsManager.GetGameInfo((int) slotId);
                logsString += $"Is gameInfo null: {gameInfo == null}.";
                
                // Each check is separate, so a game can show New, Maintenance, OpenToAll, VIP and
                // Puzzle all at once. The order of these blocks sets the order in which overlays
                // are added.
                if (gameInfo.newGame)
                {
                    await AddOverlayAsync(overlayHolder, IconOverlay.New, token);
                    // The helper has already dropped a node that arrived after cancellation. This
                    // check stops further overlays from being requested at all.
                    if (token.IsCancellationRequested)
                    {
                        return;
                    }
                }

                if (gameInfo.maintenanceMode)
                {
                    await AddOverlayAsync(overlayHolder, IconOverlay.Maintenance, token);
                    if (token.IsCancellationRequested)
                    {
                        return;
                    }
                }

                // Upcoming games do not get OpenToAll, because they are shown as coming soon
                // instead.
                if (gameInfo.featureGame && !gameInfo.upcomming)
                {
                    await AddOverlayAsync(overlayHolder, IconOverlay.OpenToAll, token);
                    if (token.IsCancellationRequested)
                    {
                        return;
                    }
                }

                if (gameInfo.vipEnabled)
                {
                    await AddOverlayAsync(overlayHolder, IconOverlay.EliteIcon, token);
                    if (token.IsCancellationRequested)
                    {
                        return;
                    }
                }

                if (gameInfo.additionalFeatureEnabled)
                {
                    await AddOverlayAsync(overlayHolder, IconOverlay.Puzzle, token);
                    if (token.IsCancellationRequested)
                    {
                        return;
                    }
                }

                if (gameInfo.upcomming)
                {
                    // Unlike slot id 0, a real upcoming game goes on to the custom stamp, title
                    // ribbon and dynamic overlays after turning golden.
                    overlayHolder.MakeGolden();
                    await AddOverlayAsync(overlayHolder, IconOverlay.Comingsoon, token);
                    if (token.IsCancellationRequested)
                    {
                        return;
                    }
                }
                
                // Featured games never show a custom stamp.
                if (gameInfo.customLabelEnabled && !gameInfo.featureGame)
                {
                    await AddCustomStampOverlayAsync(overlayHolder, IconOverlay.CustomStamp, 
                        gameInfo.customLabelAssetId, token);
                    if (token.IsCancellationRequested)
                    {
                        return;
                    }
                }

                // Lock is skipped for upcoming games, even when forceLocked is set.
                if ((SlotsManager.IsLocked(gameInfo) || forceLocked) && gameInfo.upcomming == false)
                {
                    // The lock bypasses the private helper, so this block handles cancellation
                    // itself. It disposes the control it created and then returns.
                    var iconOverlayUi = await UiControlFactory
                        .CreateAndInitializeAsync<IconOverlayUiControl>(token, IconOverlay.Lock);
                    if (token.IsCancellationRequested)
                    {
                        iconOverlayUi?.Dispose();
                        return;
                    }

                    // The level type id is formatted with the invariant culture so its digits do
                    // not depend on the device's culture settings.
                    overlayHolder.AddLockOverlay(gameInfo.levelTypeId.ToString(CultureInfo.InvariantCulture),
                                                 iconOverlayUi);
                }

                // The title ribbon does not check cancellation afterwards. The helper still drops
                // the node if the token was already cancelled.
                await AddOverlayAsync(overlayHolder, IconOverlay.TitleRibbon, token);

                // The loop awaits between items, so it iterates over a snapshot. Changes the
                // caller makes to its list during those awaits then neither affect nor break the
                // loop.
                var dynamicOverlaysCopy = new List<IconOverlay>(dynamicOverlays);
                foreach (var overlayType in dynamicOverlaysCopy)
                {
                    await AddOverlayAsync(overlayHolder, overlayType, token);
                    if (token.IsCancellationRequested)
                    {
                        return;
                    }
                }
            }
            catch (OperationCanceledException)
            {
            }
            catch (Exception e)
            {
                // Log.Error records only the progress string. The exception itself goes to the
                // feature error stream, tagged as a game icon error.
                Log.Error($"Error while creating overlays: {logsString}.");
                _featuresErrorsEventStream.LogFeatureError(GameErrorsEventType.GameIcon, 
                                                           logsString, e);
            }

        }

        /// <summary>
        /// Sends each type to its builder. The collectibles check runs before the crafting check,
        /// so if settings map the album badge to Crafting, the album badge wins.
        /// </summary>
        public virtual Task AddOverlayAsync(IOverlayHolder overlayHolder, IconOverlay type,
                                            CancellationToken token)
        {
            // The album overlay type comes from settings and is not a fixed value. For example, if
            // the settings hold IconOverlay.New, a New badge is built as an album badge, both in
            // AddOverlaysAsync and for dynamic overlays.
            if (type == _collectiblesIconSettings.IconOverlay)
            {
                return AddAlbumOverlayAsync(overlayHolder, type, token);
            }

            if (type == IconOverlay.Crafting)
            {
                return AddCraftingOverlayAsync(overlayHolder, type, token);
            }

            // The factory is a lambda that is only run inside the helper. If creation throws an
            // OperationCanceledException, the helper catches it and returns without attaching
            // anything. Any other exception passes up to the caller, which is AddOverlaysAsync's
            // catch when called from there.
            return AddOverlayAsync(overlayHolder, type, async () =>
            {
                return await UiControlFactory
                    .CreateAndInitializeAsync<IconOverlayUiControl>(token, type.String());
            }, token);
        }

        /// <summary>
        /// The crafting badge always uses the Legend rarity, whatever the game.
        /// </summary>
        protected virtual Task AddCraftingOverlayAsync(IOverlayHolder overlayHolder, IconOverlay type,
                                                       CancellationToken token)
        {
            return AddOverlayAsync(overlayHolder, type,
                                   async () =>
                                   {
                                       // The badge factory receives the token, so it can cancel
                                       // the load itself. The helper still checks the token once
                                       // the load returns.
                                       return await _craftingBadgeFactory
                                           .GetSpecialItemBadgeAsync(CraftingBoxResourceRarity.Legend, token);
                                   }, token);
        }

        protected virtual Task AddAlbumOverlayAsync(IOverlayHolder overlayHolder,
                                                    IconOverlay type, CancellationToken token)
        {
            return AddOverlayAsync(overlayHolder, type,
                                   async () =>
                                   {
                                       // Album badges are always requested at the Regular size,
                                       // whatever the tile.
                                       return await _albumBadgeFactory
                                           .GetSpecialItemAsync(SpecialItemBadgeSize.Regular, token);
                                   }, token);
        }

        protected virtual Task AddCustomStampOverlayAsync(IOverlayHolder overlayHolder, IconOverlay type,
                                                          long assetId, CancellationToken token)
        {
            // The asset id comes from gameInfo.customLabelAssetId. The remote controller loads the
            // icon by that id, and the helper skips a null result.
            return AddOverlayAsync(overlayHolder, type,
                                   async () =>
                                   {
                                       return await _gameIconRemoteController
                                           .GetCustomIconAsync(assetId, token);
                                   }, token);
        }

        /// <summary>
        /// Common tail for all overlays. A node that arrives after cancellation is disposed instead
        /// of attached. A null node is skipped without error.
        /// </summary>
        private async Task AddOverlayAsync(IOverlayHolder overlayHolder, IconOverlay type,
                                           Func<Task<AbstractNode>> overlayFactory, CancellationToken token)
        {
            AbstractNode overlay = null;

            try
            {
                // Only OperationCanceledException is caught here. Other failures from the factory
                // reach the caller.
                overlay = await overlayFactory();
            }
            catch (OperationCanceledException)
            {
                overlay?.Dispose();
                return;
            }

            // A factory may finish even after cancellation was requested, so the token is checked
            // again before attaching. Otherwise a late node could land on a tile that is being
            // torn down.
            if (token.IsCancellationRequested)
            {
                overlay?.Dispose();
                return;
            }

            if (overlay != null)
            {
                overlayHolder.AddOverlay(type, overlay);
            }
        }

        /// <summary>
        /// The previous lock animation is hidden and detached first, and any LockTitle overlay is
        /// removed, so at most one lock title is attached per holder.
        /// </summary>
        public async Task ShowLockAnimationAsync(IOverlayHolder overlayHolder, 
                                                 string level, CancellationToken token)
        {
            (_lockOverlay?.Parent as ContainerNode)?.RemoveChild(_lockOverlay, ComponentRemoveMode.ByReparent);
            // If creation is cancelled, the exception reaches the caller. By then the previous
            // node is already detached, and _lockOverlay still refers to it.
            _lockOverlay = await UiControlFactory
                .CreateAndInitializeAsync<LobbyLockOverlayUiControl>(token);
            
            overlayHolder.RemoveOverlay(IconOverlay.LockTitle);
            overlayHolder.AddOverlay(IconOverlay.LockTitle, _lockOverlay);
            // Show is called only after the node is attached to the holder, and the level text is
            // passed as given.
            _lockOverlay.Show(level);
        }
        
        /// <summary>
        /// Compiled in only when DEV_BUILD is defined. Calls are removed entirely in other builds.
        /// </summary>
        [Conditional("DEV_BUILD")]
        protected void SetSlotId(IOverlayHolder overlayHolder, long slotId)
        {
            // Loads the shared "Common" content so the debug label can use its content manager for
            // the bitmap font.
            var contentNode = _contentProvider.Get("Common");

            var bitmapTextNode = new BitmapTextNode(_game, (IContentManager) contentNode.ContentManager);
            // Setting the node id to the slot id lets the label be told apart when looking through
            // the scene.
            bitmapTextNode.Id = $"gameSubTypeId={slotId}";
            bitmapTextNode.FontName = "TodaySHOP-Medium_1.fnt";
            // The negative offset and half scale keep the label small near the node's origin.
            bitmapTextNode.TransformModel.Position = new Vector2D(-10, -10);
            bitmapTextNode.TransformModel.Scale  = new Vector2D(0.5f, 0.5f);
            bitmapTextNode.TextRenderer.Text = slotId.ToString();
            // The label is attached under the SlotId overlay type like any other overlay, so the
            // holder manages it in the same way.
            overlayHolder.AddOverlay(IconOverlay.SlotId, bitmapTextNode);
        }
    }
}
