/*
 * Listener component that keeps five boolean flags for whether autospins, free spins, respins,
 * scatter and bonus are active. Each flag is set by its start, recovery or in-result events and
 * cleared by its end events, and only these handlers change it. The flags are independent of one
 * another, so several can be true at once, for example free spins while autospins run.
 */
using static TelmeRia.Shared.Slot.Events.SlotEvents;
using TelmeRia.Slot.Components;
using TelmeRia.Slot.Events.AutoSpinEvents;
using Slots.Common;
using FreeSpinEvents = TelmeRia.Core.EventArgs.FreeSpins;
using ReSpinEvents = TelmeRia.Core.EventArgs.ReSpins;

namespace TelmeRia.Slot
{
    public class SlotStateListener : ListenerSlotComponent,
        IListener<OutOfCoinsPopup>,
        IListener<Start>,
        IListener<Resume>,
        IListener<End>,
        IListener<FreeSpinEvents.Start>,
        IListener<FreeSpinEvents.Recovery>,
        IListener<FreeSpinEvents.End>,
        IListener<ReSpinEvents.Recovery>,
        IListener<ReSpinEvents.End>,
        IListener<FreeSpinInResult>,
        IListener<ReSpinInResult>,
        IListener<BonusInResult>,
        IListener<BonusFinished>,
        IListener<ScatterInResult>,
        IListener<ScatterIsFinished>
    {
        public bool IsFreeSpins { get; private set; }
        public bool IsScatter { get; private set; }
        public bool IsAutoSpins { get; private set; }
        public bool IsReSpins { get; private set; }
        public bool IsBonus { get; private set; }

        public void Handle(Start message)
        {
            IsAutoSpins = true;
        }

        public void Handle(Resume message)
        {
            IsAutoSpins = true;
        }

        public void Handle(End message)
        {
            IsAutoSpins = false;
        }

        /// <summary>
        /// Free spins are switched on by three events, the start, a recovery and FreeSpinInResult,
        /// but only FreeSpinEvents.End switches them off.
        /// </summary>
        public void Handle(FreeSpinEvents.Start message)
        {
            IsFreeSpins = true;
        }


        public void Handle(FreeSpinEvents.Recovery message)
        {
            IsFreeSpins = true;
        }

        public void Handle(FreeSpinInResult message)
        {
            IsFreeSpins = true;
        }

        public void Handle(FreeSpinEvents.End message)
        {
            IsFreeSpins = false;
        }

        /// <summary>
        /// No respin start event is handled; respins are switched on only by ReSpinInResult or a
        /// recovery.
        /// </summary>
        public void Handle(ReSpinInResult message)
        {
            IsReSpins = true;
        }

        public void Handle(ReSpinEvents.Recovery message)
        {
            IsReSpins = true;
        }

        public void Handle(ReSpinEvents.End message)
        {
            IsReSpins = false;
        }

        /// <summary>
        /// The out-of-coins popup clears the autospin flag just as End does.
        /// </summary>
        public void Handle(OutOfCoinsPopup message)
        {
            IsAutoSpins = false;
        }
        public void Handle(ScatterInResult message)
        {
            IsScatter = true;
        }

        public void Handle(ScatterIsFinished message)
        {
            IsScatter = false;
        }

        public void Handle(BonusInResult message)
        {
            IsBonus = true;
        }

        public void Handle(BonusFinished message)
        {
            IsBonus = false;
        }
    }
}
