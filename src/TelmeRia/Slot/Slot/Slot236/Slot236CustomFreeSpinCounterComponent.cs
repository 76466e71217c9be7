using TelmeRia.Core.EventArgs.FreeSpins;
using TelmeRia.Shared.Slot.Counters;
using TelmeRia.Slot.Components;
using Slots.Common;

namespace TelmeRia.Slot.Slot.Slot236
{
    /// <summary>
    /// The free-spins and wilds counters during free spins. The bonus shows and fills both when it
    /// awards them; this keeps the free-spins counter at the current count, shows both again on
    /// recovery and hides both when free spins end (the count as Slot262's free-spin counter shows it).
    /// </summary>
    internal class Slot236CustomFreeSpinCounterComponent : ListenerSlotComponent,
        IListener<Recovery>,
        IListener<UpdateCount>,
        IListener<End>
    {
        private readonly ICounter _freeSpinsCounter;
        private readonly ICounter _wildsCounter;

        public Slot236CustomFreeSpinCounterComponent(ICounter freeSpinsCounter, ICounter wildsCounter)
        {
            _freeSpinsCounter = freeSpinsCounter;
            _wildsCounter = wildsCounter;
        }

        public void Handle(Recovery message)
        {
            _freeSpinsCounter.Show();
            _freeSpinsCounter.SetCount(message.CurrentFreeSpins);
            _wildsCounter.Show();
        }

        public void Handle(UpdateCount message)
        {
            _freeSpinsCounter.SetCount(message.CurrentFreeSpins);
        }

        public void Handle(End message)
        {
            _freeSpinsCounter.Hide();
            _wildsCounter.Hide();
        }
    }
}
