/*
 * Shows a x5 multiplier gift popup as a step of the slot's runner flow. Run asks the feature
 * detector and, only when it reports the gift, holds the awaiter while AnimateGiftAsync builds the
 * popup through the UI control factory. The popup is then shown through a popup controller created
 * in Initialize. The awaiter is released once the show task completes, so Initialize must run
 * before Run.
 */
using System.Threading.Tasks;
using TelmeRia.Slot.Components;
using TelmeRia.Core;
using TelmeRia.Slot.Components.PopupsComponents;
using ZALVETIA.Common.UI.UserInterface.Popups;
using Monosyne.Components;
using Monosyne.Scene.V3;
using Slots.Common.Scene.Resources.Slot;

namespace TelmeRia.Slot.Slot.Slot210
{
    internal class Slot210TwoBeastsGiftComponent
        : SlotComponent,
          IRunnerComponent
    {
        private const string Popup5XPopupPath = "slot/popups/allwinsmulti/scene.object";

        private readonly ISlot210ReelFeatureDetector _reelFeatureDetector;

        private SlotPopupController _slotPopupController;

        public Slot210TwoBeastsGiftComponent(ISlot210ReelFeatureDetector reelFeatureDetector)
        {
            _reelFeatureDetector = reelFeatureDetector;
        }

        public override void Initialize()
        {
            base.Initialize();

            _slotPopupController = new SlotPopupController(MachineEnvironment.EventAggregator);
        }

        public async void Run(Awaiter<bool> awaiter)
        {
            if (_reelFeatureDetector.IsX5MultiplierGift())
            {
                awaiter.AddRef();

                await AnimateGiftAsync();

                awaiter.Release();
            }
        }

        public async Task AnimateGiftAsync()
        {
            var popup = await MachineEnvironment.SlotUiControlFactory
                .CreateAndInitializeAsync<Slot210Win5XPopup>();

            await _slotPopupController.ShowAsyncV3(popup);
        }
    }

    /// <summary>
    /// Popup layout bound to its scene resource by the attribute; apart from back-navigation
    /// handling it adds nothing to the base layout.
    /// </summary>
    [SlotResource("slot/popups/allwinsmulti/scene.object")]
    public class Slot210Win5XPopup : PopupV3Layout<global::Monosyne.Unit>
    {
        public Slot210Win5XPopup(ContainerNode node)
            : base(node)
        {
        }

        /// <summary>
        /// Always returns false for back navigation instead of using the base handling.
        /// </summary>
        public override bool OnNavigateBack()
        {
            return false;
        }
    }
}
