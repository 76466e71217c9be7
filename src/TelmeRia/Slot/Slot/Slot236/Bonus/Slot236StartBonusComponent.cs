/*
 * Slot236 start-bonus component that treats every bonus as in-game and passes it to the bonus
 * controller. When the slot resumes, it copies free-spin and progressive state from the start game
 * response onto the last spin response and announces any free spins won.
 */
using TelmeRia.Core.EventArgs.FreeSpins;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Shared.Slot.Components.StartBonus;
using TelmeRia.Slot.Components.InGameBonus;
using Slots.Common;
using Slots.Common.Machines;
using System.Threading.Tasks;

namespace TelmeRia.Slot.Slot.Slot236.Bonus
{
    internal class Slot236StartBonusComponent : InGameStartBonusComponent<object>
    {
        private readonly IEventAggregator _eventAggregator;

        public Slot236StartBonusComponent(IEventAggregator eventAggregator, InGameBonusControllerBase<object> bonusController, bool isClearScreen = false)
            : base(bonusController, isClearScreen)
        {
            _eventAggregator = eventAggregator;
        }

        protected override bool IsInGameBonus(SpinResponse response)
        {
            // Every response counts as an in-game bonus here.
            return true;
        }

        protected override void ResumeSlot(bool bonusGameCompleted)
        {
            // Done before base.ResumeSlot so the base resume works with the bonus's free spins.
            // IsBegin marks them as a fresh run, and the scatter flag is cleared.
            LastResponse.FreeSpins = StartGameResponse.FreeSpins;
            LastResponse.FreeSpins.IsBegin = true;
            LastResponse.ProgressiveStates = StartGameResponse.ProgressiveStates;
            LastResponse.IsScatter = false;

            // Started is sent only when free spins were won; its first argument is 0, and the
            // totals come from the start response.
            if (LastResponse.FreeSpins.Count > 0)
            {
                _eventAggregator
                    .SendMessage(new Started(0, StartGameResponse.TotalFreeSpins, LastResponse.FreeSpins.Count, StartGameResponse.freeSpinModeId));
            }

            base.ResumeSlot(bonusGameCompleted);
        }

        protected override Task StartBonusAsync(bool isRestored, int bonusId = -1)
        {
            // isRestored is always replaced with false, so a restored bonus takes the same path as
            // a new one.
            return base.StartBonusAsync(false, bonusId);
        }

        protected override Task ProcessInGameBonusAsync(MinigameStartParams startParams)
        {
            return BonusController.ProcessBonusAsync(startParams);
        }
    }
}
