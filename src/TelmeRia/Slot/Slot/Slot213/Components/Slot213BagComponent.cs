/*
 * Connects the scene node with id "bag" to the bag controller and drives the controller from game
 * events. Initialize builds the UI model and hands it to the controller, so it has to run before
 * any handler uses the controller. The bag is emptied when the bonus starts and restored from the
 * response's count feature when a game is resumed. It is resized on UpdateBagSizeEvent and
 * animated on CollectRockAnimationEvent, using the same count feature.
 */
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Slot.Components;
using TelmeRia.Slot.Slot.Slot213.Controllers;
using TelmeRia.Slot.Slot.Slot213.Events;
using TelmeRia.Slot.Slot.Slot213.Models;
using Monosyne.Scene.V3;
using Slots.Common;

namespace TelmeRia.Slot.Slot.Slot213.Components
{
    internal class Slot213BagComponent : ListenerSlotComponent, IListener<UpdateBagSizeEvent>, IListener<CollectRockAnimationEvent>
    {
        private readonly Slot213BagController _bagController;

        public Slot213BagComponent(Slot213BagController bagController)
        {
            _bagController = bagController;
        }

        public override void Initialize()
        {
            base.Initialize();
            var node = (AbstractNode)MachineEnvironment.SlotScene;
            var bagModel = new BagUiModel(node.FindById("bag"));
            _bagController.Initialize(bagModel);
        }

        public override void Subscribe()
        {
            base.Subscribe();
            GameStateMachine.InitGame.ParamedEntered += OnInitGameParamedEntered;
            GameStateMachine.Bonus.Entered += OnBonusEntered;
        }

        public override void Unsubscribe()
        {
            // The guard lets Unsubscribe run even when there is no state machine to detach the
            // handlers from.
            if (GameStateMachine != null)
            {
                GameStateMachine.InitGame.ParamedEntered -= OnInitGameParamedEntered;
                GameStateMachine.Bonus.Entered -= OnBonusEntered;
            }

            base.Unsubscribe();
        }

        private void OnBonusEntered()
        {
            _bagController.ChangeBagSize(0);
        }

        private void OnInitGameParamedEntered(SpinResponse current, SpinResponse previous)
        {
            // If there is no response, or the response has no count feature, the bag is left as it
            // is instead of being restored.
            var count = CurrentResponse?.GetCountFeature();
            if (count == null)
                return;
            
            _bagController.RecoveryBagState(count.count);
        }

        public void Handle(UpdateBagSizeEvent message)
        {
            _bagController.ChangeBagSize(message.BagSize);
        }

        public void Handle(CollectRockAnimationEvent message)
        {
            var bagSize = CurrentResponse.GetCountFeature().count;
            _bagController.RunCollectRockAnimation(bagSize);
        }

        public override void Dispose()
        {
            _bagController.Dispose();
            base.Dispose();
        }
    }
}
