/*
 * End-of-free-spins popup bound to a shared common scene resource. After base initialization it
 * finds a state holder and two counter nodes by id, and callers drive them through state-machine
 * events. The win and lose counters share one update path that posts show_next or show_more and
 * writes the count into the counter's multiplier text.
 */
using ZALVETIA.Common.UI.UserInterface.Popups.FreeSpins.End.V3;
using Monosyne.Scene.V3;
using Monosyne.Ext;
using Slots.Common.Scene.Resources.Slot;

namespace TelmeRia.Slot.Slot.Slot277.FreeSpins.Popups
{
    [SlotResource(@"slot/popups/common_freespins/scene.object")]
    public class Slot277EndFreeSpinsPopup : EndFreeSpinsPopup
    {
        /// <summary>
        /// These nodes are set in InitializeComponents, so the update methods must not be called
        /// before it has run.
        /// </summary>
        protected AbstractNode PopupStateHolder;
        
        protected AbstractNode FreeSpinsWinCounter;
        protected AbstractNode FreeSpinsLoseCounter;
        
        public Slot277EndFreeSpinsPopup(ContainerNode node) : base(node)
        {
        }

        /// <summary>
        /// Passes the given state name unchanged as an event to the fs_states node.
        /// </summary>
        public void UpdateFreeSpinModeState(string state)
        {
            PopupStateHolder.PostStateMachineEvent(state);
        }

        public void UpdateWinFreeSpinCounter(int freeSpinsCount)
        {
            UpdateFreeSpinCounter(FreeSpinsWinCounter, freeSpinsCount);
        }
        
        public void UpdateLoseFreeSpinCounter(int freeSpinsCount)
        {
            UpdateFreeSpinCounter(FreeSpinsLoseCounter, freeSpinsCount);
        }
        
        private void UpdateFreeSpinCounter(AbstractNode freeSpinsCounter, int freeSpinsCount)
        {
            // A count of zero posts show_next and any other value posts show_more; e.g. 0 shows
            // "0" under show_next, and 5 shows "5" under show_more.
            if (freeSpinsCount == 0)
            {
                freeSpinsCounter.PostStateMachineEvent("show_next");
            }
            else
            {
                freeSpinsCounter.PostStateMachineEvent("show_more");
            }

            // The text is written after the event in both branches.
            freeSpinsCounter.FindById<BitmapTextNode>("multiplier").TextRenderer.Text = freeSpinsCount.ToString();
        }

        protected override void InitializeComponents()
        {
            base.InitializeComponents();
            
            PopupStateHolder = FindById<AbstractNode>("fs_states");
            FreeSpinsWinCounter = FindById<AbstractNode>("win_counter");
            FreeSpinsLoseCounter = FindById<AbstractNode>("lose_counter");
        }
    }
}
