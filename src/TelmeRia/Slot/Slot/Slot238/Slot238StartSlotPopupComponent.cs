/*
 * Extends the start slot popup so that it can be shown again from the "btn_jackpot" button. The
 * button is looked up when the game scene loads. A click sends PopupIsOpened, awaits the popup
 * shown with "show", and then sends PopupIsClosed.
 */
using Autofac;
using static TelmeRia.Shared.Slot.Events.SlotEvents;
using TelmeRia.Slot.SlotCommon;
using Monosyne.Components;
using Monosyne.Scene.V3;
using ReelsEngine.V2ToV3Migration;
using Slots.Common;

namespace TelmeRia.Slot.Slot.Slot238
{
    internal class Slot238StartSlotPopupComponent : StartSlotPopupComponent
    {
        private GameComponent _infoButton;

        public Slot238StartSlotPopupComponent() : base("anim")
        {
        }

        public override void Subscribe()
        {
            base.Subscribe();
            // This relies on OnGameSceneLoaded having already set _infoButton.
            _infoButton.SubscribeOnClicked(ShowPopupOnInfoButtonClicked);
        }

        public override void Unsubscribe()
        {
            _infoButton?.UnsubscribeOnClicked(ShowPopupOnInfoButtonClicked);
            base.Unsubscribe();
        }

        public override void OnGameSceneLoaded(GameComponent scene)
        {
            base.OnGameSceneLoaded(scene);
            _infoButton = MachineEnvironment.SlotScene.BfSearch<GameComponent>("btn_jackpot");
        }

        private async void ShowPopupOnInfoButtonClicked()
        {
            MachineEnvironment.EventAggregator.SendMessage<PopupIsOpened>();
            await ShowPopup(false, "show");
            // PopupIsClosed is sent only after the ShowPopup task completes.
            MachineEnvironment.EventAggregator.SendMessage<PopupIsClosed>();
        }

        public override void Dispose()
        {
            _infoButton?.Dispose();
            base.Dispose();
        }
    }
}
