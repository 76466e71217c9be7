/*
 * Swaps the plain paytable display for a paged popup. Initialization collects the page sprites
 * from the base popup's scene and builds the paged popup with a page factory. OnStart shows it on
 * the current stage and completes the controller, and disposal releases it.
 */
using System.Linq;
using System.Threading.Tasks;
using Monosyne;
using Monosyne.Scene.V3;
using Slots.Common;
using Slots.Common.StagesBase;
using TelmeRia.Shared.SlotGame.Paytable;

namespace TelmeRia.Shared.Popups.Paytable
{
    /// <summary>
    /// The paytable with dynamic assets (chosen when the slot's particles are preloaded): the pages of the
    /// machine's paytable (the sprites of its paytable scene) are shown one a page in the common paged popup.
    /// </summary>
    public class PaytableWithDynamicAssetsPopupController : PaytablePopupController
    {
        private readonly SlotsGame _game;
        private PaytableWithDynamicAssetsPopup _dynamicPopup;

        public PaytableWithDynamicAssetsPopupController(SlotUiControlFactory slotUiControlFactory, IStageHolder stageHolder, SlotsGame game)
            : base(slotUiControlFactory, stageHolder)
        {
            _game = game;
        }

        protected override async Task OnInitializeAsync()
        {
            await base.OnInitializeAsync();
            if (Popup == null)
                return;

            // Only direct sprite children count, in child order, so three sprite children give a
            // pages.Count of 3 and three pages.
            var pages = Popup.SceneObject.Children.OfType<SpriteNode>().ToList();
            var pageFactory = new DynamicPaytablePageFactory(SlotUiControlFactory);
            // Created only once the base popup exists, so when Popup is null _dynamicPopup stays
            // null and OnStart shows nothing.
            _dynamicPopup = SlotUiControlFactory.CreateAndInitialize(node => new PaytableWithDynamicAssetsPopup(node, _game.ScreenManager, pageFactory));
            _dynamicPopup.InitializePaytableData(pages.Count, pages);
        }

        protected override async void OnStart()
        {
            // Cancelling the stage's token ends the wait quietly. Complete runs in finally, so the
            // controller completes whether the popup was shown, cancelled or never created.
            try
            {
                if (_dynamicPopup != null)
                {
                    var stage = StageHolder.CurrentStage;
                    await stage.Screen.ShowPopupV3Async(_dynamicPopup, stage.StageCancellationToken);
                }
            }
            catch (System.OperationCanceledException) { }
            finally
            {
                Complete(Unit.Nothing);
            }
        }

        protected override void OnDispose()
        {
            // Disposes the paged popup before the base cleanup; the null check covers an
            // initialization that returned early.
            _dynamicPopup?.Dispose();
            base.OnDispose();
        }
    }
}
