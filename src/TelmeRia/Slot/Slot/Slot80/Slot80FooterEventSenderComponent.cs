/*
 * Replaces the base win reporting on entering the Stop state with a version that removes the
 * random event multiplier and can report zero during one free spin mode.
 */
namespace TelmeRia.Slot.Slot.Slot80
{
    using TelmeRia.Core.ReelNetAPI;
    using TelmeRia.Shared.Slot.Events;
    using TelmeRia.Shared.Slot.SlotEventSenders;
    using TelmeRia.Slot.SlotCommon;

    internal class Slot80FooterEventSenderComponent : FooterEventSenderComponent
    {
        private TelmeRia.Slot.SlotCommon.GraphicsSlotGame _gameScene;

        public override void Load(LoadContext context)
        {
            _gameScene = context.GameScene as GraphicsSlotGame;
            base.Load(context);
        }

        protected override void SubscribeWinAmount()
        {
            base.SubscribeWinAmount();

            // Runs after the base subscriptions so that SendWinMessage is taken off Stop and this
            // handler reports wins in its place.
            GameStateMachine.Stop.ParamedEntered -= SendWinMessage;
            GameStateMachine.Stop.ParamedEntered += SendWinMessageWithRandomEventMultiplier;
        }

        protected override void UnSubscribeWinAmount()
        {
            base.UnSubscribeWinAmount();

            GameStateMachine.Stop.ParamedEntered -= SendWinMessageWithRandomEventMultiplier;
        }

        private void SendWinMessageWithRandomEventMultiplier(SpinResponse current, SpinResponse previous)
        {
            // Example: a win of 500 with multiplier 5 reports 100. With no positive multiplier,
            // mode SILLY_MONKEY_FREESPINS_ID reports 0 while the game scene's listener is in free
            // spins; otherwise the raw win is reported. _gameScene is read only in that middle
            // case.
            var result = current.RandomEventMultiplier > 0
                             ? current.WinAmount / current.RandomEventMultiplier
                             : current.freeSpinModeId == Slot80Constants.SILLY_MONKEY_FREESPINS_ID 
                                && _gameScene.SlotStateListener.IsFreeSpins
                                    ? 0
                                    : current.WinAmount;

            MachineEnvironment.EventAggregator.SendMessageAsync(
                new SlotEvents.Win(result, current.FreeSpinsAmount));
        }
    }
}
