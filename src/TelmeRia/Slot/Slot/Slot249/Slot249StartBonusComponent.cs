/*
 * Runs the Slot249 bonus inside the slot scene and folds its result into the last spin response.
 * The slot container gets "off" before the base bonus flow and "on" after it. A popup-closed
 * message is then sent, preceded by a bonus-cancelled message when the bonus was restored. On
 * resume, a scatter is marked if the start response has free spins and the last response had none.
 */
using TelmeRia.Shared.Slot.Components.Jackpot;
using TelmeRia.Shared.Slot.Components.StartBonus;
using TelmeRia.Slot.Components.InGameBonus;
using TelmeRia.Core.ReelNetAPI;
using Monosyne.Scene.V3;
using Slots.Common;
using Slots.Common.Machines;
using System.Threading.Tasks;
using Monosyne;
using ReelsEngine.V2ToV3Migration;
using TelmeRia.Shared.Slot;
using TelmeRia.Slot.Slot.Slot249.Bonus;
using TelmeRia.Shared.Slot.Events.Jackpot;
using TelmeRia.Shared.Slot.Events;
using TelmeRia.Slot.Slot.Slot221;

namespace TelmeRia.Slot.Slot.Slot249
{
    class Slot249StartBonusComponent : InGameStartBonusComponent<Slot249BonusItemResult>
    {
        ControlNode _slotScale;

        public Slot249StartBonusComponent(InGameBonusControllerBase<Slot249BonusItemResult> bonusController)
            : base(bonusController, false)
        {

        }

        public override void Initialize()
        {
            base.Initialize();
            _slotScale = MachineEnvironment.SlotScene.FindById<ControlNode>("scale_slot_container");
        }

        protected override bool IsInGameBonus(SpinResponse response)
        {
            // Always true, so every response that reaches this check takes the in-game bonus path.
            return true;
        }

        protected override async Task StartBonusAsync(bool isRestored, int bonusId = -1)
        {
            await _slotScale.PostStateMachineEventAsync("off");
            await base.StartBonusAsync(isRestored, bonusId);

            // If the component was disposed during the bonus, the method stops here and the
            // container keeps its "off" state.
            if (_isDisposed)            
                return;
            

            await _slotScale.PostStateMachineEventAsync("on");

            if (isRestored)
            {
                MachineEnvironment.EventAggregator.SendMessage(new Slot221Events.BonusCanceled());
            }

            MachineEnvironment.EventAggregator.SendMessage<SlotEvents.PopupIsClosed>();
        }

        protected override async Task ProcessInGameBonusAsync(MinigameStartParams startParams)
        {
            var result = await BonusController.ProcessBonusAsync(startParams);

            // The win is added to the spin's win. The mode and both free-spin counts are
            // overwritten, so a 12-spin result sets both current and total to 12.
            LastResponse.WinAmount += result.WinAmount;
            LastResponse.freeSpinModeId = result.FreeSpinModeId;
            LastResponse.CurrentFreeSpins = result.FreeSpinsCount;
            LastResponse.TotalFreeSpins = result.FreeSpinsCount;
        }

        protected override void ResumeSlot(bool bonusGameCompleted)
        {
            // True only when the last response has 0 free spins and the start response has more: 0
            // and 10 give true, 5 and 10 give false.
            LastResponse.IsScatter = LastResponse.FreeSpins.Count == 0 && StartGameResponse.FreeSpins.Count > 0;

            if (LastResponse.IsScatter)
            {
                LastResponse.ScatterType = "FREE_SPINS";
            }

            // The count is copied after the scatter check, because that check needs the old count.
            LastResponse.FreeSpins.Count = StartGameResponse.FreeSpins.Count;

            // The win message goes out before the base resume runs.
            MachineEnvironment.EventAggregator.SendMessage(new SlotEvents.Win(LastResponse.WinAmount, StartGameResponse.FreeSpinsAmount));
            base.ResumeSlot(bonusGameCompleted);
        }
    }
}
