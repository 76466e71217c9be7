/*
 * Opens the paytable popup with the current feature bet amounts, and plays a sound when the popup
 * closes. The controller orders the feature bet entries by how many reels each one covers and
 * multiplies each bet by FeatureValue. It then creates the popup through the factory, hooks the
 * close handler and writes the amounts into the popup before showing it on the current stage's
 * screen. The popup puts amount i into the text node txt_i in shortened form. On close, the
 * handler unhooks itself and plays the back-to-game sound from the sound scene.
 */
using TelmeRia.Shared;
using TelmeRia.Slot.Components.FeatureBet;
using TelmeRia.Slot.Paytable;
using TelmeRia.Slot.Scene;
using Monosyne;
using Slots.Common.API.Model.Machine.Features;
using Slots.Common.Screen;
using Slots.Common.StagesBase;
using Slots.Common.Utils;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Monosyne.Scene.V3;
using Slots.Common.Utils.Machines;

namespace TelmeRia.Slot.Slot.Slot273.Paytable
{
    class Slot273PaytableController : IPaytableController
    {
        private readonly FeatureBetFeatureManager _betManager;
        private readonly SlotUiControlFactory _factory;
        private readonly IStageHolder _stageHolder;
        /// <summary>
        /// Set again on every show. The close handler reads this field, so it acts on the popup
        /// created most recently.
        /// </summary>
        private Slot273PaytablePopup _popup;
        private readonly ISlotSceneProvider _slotSceneProvider;

        public Slot273PaytableController(FeatureBetFeatureManager betManager, SlotUiControlFactory factory, IStageHolder stageHolder, ISlotSceneProvider slotSceneProvider)
        {
            _betManager = betManager;
            _factory = factory;
            _stageHolder = stageHolder;
            _slotSceneProvider = slotSceneProvider;
        }

        public async Task ShowPopupAsync(CancellationToken cancellationToken)
        {
            // An already cancelled token returns before the popup is built, so nothing is created
            // or shown.
            if (cancellationToken.IsCancellationRequested)
            {
                return;
            }

            // Example: entries with BetValue 2 over 3 reels and BetValue 5 over 5 reels, with
            // FeatureValue 100, give [200, 500]. txt_0 then shows the entry with the fewest reels.
            var valueList = _betManager.FeatureBetValues.OrderBy(i => i.Reels.Count)
                .Select(i => (i.BetValue * _betManager.FeatureValue)).ToList();

            _popup = await _factory.CreateAndInitializeAsync<Slot273PaytablePopup>(cancellationToken);
            _popup.OnClosed += OnPopupClosed;
            _popup.SetFeatureBetValues(valueList);

            await _stageHolder.CurrentStage.Screen.ShowPopupV3Async(_popup, cancellationToken);
        }

        private void OnPopupClosed(Unit obj)
        {
            // Unhooking here means one close plays the sound once, even if the same popup raises
            // OnClosed again later.
            _popup.OnClosed -= OnPopupClosed;
            PlayCloseSound();
        }

        private void PlayCloseSound()
        {
            _slotSceneProvider.SoundScene.FindById<AbstractNode>("paytable_back_to_game").GetSound().Play();
        }   
    }

    class Slot273PaytablePopup : ZALVETIA.Common.UI.UserInterface.Popups.Paytable.V3.PaytablePopup
    {
        public Slot273PaytablePopup(ContainerNode node) : base(node)
        {
            
        }

        public void SetFeatureBetValues(IList<long> betValues)
        {
            // The popup needs a txt_i text node for every index up to Count - 1. Each value is
            // written to the node with the matching index.
            for (var i = 0; i < betValues.Count; i++)
            {
                _sceneObject.FindById<AbstractTextRendererNode>($"txt_{i}").TextRenderer.Text = betValues[i].ToShortenedString();
            }
        }
    }
}
