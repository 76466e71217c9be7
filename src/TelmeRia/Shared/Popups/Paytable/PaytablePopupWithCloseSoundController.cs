/*
 * Paytable popup controller that hooks the popup's close event after base initialization. When the
 * popup closes, it finds the sound node by id in the machine's sound scene and plays it.
 */
using System.Threading.Tasks;
using Monosyne;
using Monosyne.Scene.V3;
using Slots.Common.StagesBase;
using TelmeRia.Slot.Scene;

namespace TelmeRia.Shared.Popups.Paytable
{
    /// <summary>
    /// The common paytable that plays the machine's "paytable_back_to_game" sound when it is closed.
    /// </summary>
    public class PaytablePopupWithCloseSoundController : PaytablePopupController
    {
        private const string CloseSoundName = "paytable_back_to_game";

        private readonly ISlotSceneProvider _slotSceneProvider;

        public PaytablePopupWithCloseSoundController(SlotUiControlFactory slotUiControlFactory, IStageHolder stageHolder, ISlotSceneProvider slotSceneProvider)
            : base(slotUiControlFactory, stageHolder)
        {
            _slotSceneProvider = slotSceneProvider;
        }

        protected override async Task OnInitializeAsync()
        {
            await base.OnInitializeAsync();

            // If base initialization left no popup, no handler is attached and nothing plays on
            // close.
            if (Popup != null)
            {
                Popup.OnClosed += OnPopupClosed;
            }
        }

        private void OnPopupClosed(Unit obj)
        {
            // Unhooked first, so the sound plays at most once per hook even if OnClosed is raised
            // again.
            Popup.OnClosed -= OnPopupClosed;
            _slotSceneProvider.SoundScene.FindById<AbstractNode>(CloseSoundName).GetSound().Play();
        }
    }
}
