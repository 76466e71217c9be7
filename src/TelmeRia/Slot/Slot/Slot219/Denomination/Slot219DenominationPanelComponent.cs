/*
 * Controls the bonus slot node and the free-spins counter node in the slot scene in response to
 * bet, free-spin and recovery events. The bonus reel follows IsHighDenomination, posting "default"
 * when it is true and "dimmed" otherwise, and this is checked again at Initialize, on every bet
 * change and when free spins end. Closing the free-spins start and recovering both hide the bonus
 * slot and show the counter, whose text UpdateCount refreshes. Initialize also hides the footer's
 * free-spins indicator.
 */
namespace TelmeRia.Slot.Slot.Slot219.Denomination
{
    using System.Collections.Generic;
    using TelmeRia.Core.EventArgs.FreeSpins;
    using TelmeRia.Slot.Common.Denomination;
    using TelmeRia.Slot.Events.BetEvents;
    using TelmeRia.Slot.Events.SoundEvents;
    using TelmeRia.Slot.MultiEngine.ActivityDetectors.ReSpins;
    using TelmeRia.Slot.Slot.Slot178.Denomination;
    using Monosyne.Components;
    using Monosyne.Ext;
    using Monosyne.Scene.V3;
    using Slots.Common;
    using UpdateCount = TelmeRia.Core.EventArgs.FreeSpins.UpdateCount;

    internal class Slot219DenominationPanelComponent : Slot178DenominationPanelComponent, IListener<StartFreeSpinsClose>, IListener<UpdateCount>
    {
        private AbstractNode _bonusSlot;
        private AbstractNode _fsCounter;
        private AbstractTextRendererNode _fsCounterText;

        public Slot219DenominationPanelComponent(
            IDenominationHelper denominationHelper,
            IActivityReSpinDetector reSpinDetector,
            IList<int> scatterMiniGameIds, IList<int> potsIconsIds) : base(denominationHelper, reSpinDetector, scatterMiniGameIds, potsIconsIds)
        {
        }

        public override void Initialize()
        {
            base.Initialize();

            _bonusSlot = MachineEnvironment.SlotScene.FindById<AbstractNode>("slot_2");

            _fsCounter = MachineEnvironment.SlotScene.FindById<AbstractNode>("fs_counter");
            // The counter text node is looked up under the counter node, not the whole scene.
            _fsCounterText = _fsCounter.FindById<AbstractTextRendererNode>("fs_counter_txt");

            ShowBonusReel();
            HideFooterFreeSpinsIndicator();
        }

        private void HideFooterFreeSpinsIndicator()
        {
            var rootComponent = MachineEnvironment.Footer.SlotFooter.RootComponent;
            var indicator = rootComponent.FindById<AbstractNode>("indicator");
            // Hidden once during Initialize; nothing in this component shows it again.
            indicator.Hidden = true;
        }

        private void UpdateFsCounter(int count)
        {
            _fsCounterText.TextRenderer.Text = count.ToCommaSeparatedString();
        }

        public void ShowBonusReel()
        {
            EnableBonusReel(IsHighDenomination());
        }

        public void HideBonusReel()
        {
            // Every bonus-slot change posts "default" first and then the target event, here
            // "hide".
            _bonusSlot.PostStateMachineEvent("default");
            _bonusSlot.PostStateMachineEvent("hide");
        }

        public void EnableBonusReel(bool enabled)
        {
            _bonusSlot.PostStateMachineEvent("default");
            // Enabled posts "default" twice; disabled posts "default" and then "dimmed".
            _bonusSlot.PostStateMachineEvent(enabled ? "default" : "dimmed");
        }

        /// <summary>
        /// A bet change can cross the high-denomination boundary, so the bonus reel state is
        /// recomputed after the base handler.
        /// </summary>
        public override void Handle(BetChanged e)
        {
            base.Handle(e);

            ShowBonusReel();
        }

        public void Handle(StartFreeSpinsClose e)
        {
            HideBonusReel();
            ShowFreeSpinsCounter(isVisible: true);
        }

        public override void Handle(Recovery e)
        {
            base.Handle(e);

            HideBonusReel();
            ShowFreeSpinsCounter(isVisible: true);
        }

        public void Handle(UpdateCount message)
        {
            UpdateFsCounter(message.CurrentFreeSpins);
        }

        private void ShowFreeSpinsCounter(bool isVisible)
        {
            _fsCounter.PostStateMachineEvent("default");
            // Showing posts "default" then "show"; hiding posts "default" twice.
            _fsCounter.PostStateMachineEvent(isVisible ? "show" : "default");
        }

        public override void EndOfFreeSpins_ParamedExited(Core.ReelNetAPI.SpinResponse current, Core.ReelNetAPI.SpinResponse previous)
        {
            base.EndOfFreeSpins_ParamedExited(current, previous);
            
            // After free spins the bonus reel goes back to its denomination-driven state and the
            // counter is hidden, reversing the free-spins start.
            ShowBonusReel();
            ShowFreeSpinsCounter(isVisible: false);
        }
    }
}
