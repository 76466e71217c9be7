using Slots.Common;
using TelmeRia.Slot.Events.RespinEvents;

namespace TelmeRia.Slot.Components
{
    /// <summary>
    /// The experience of a machine with respins: the respins' spins do not stop the game state
    /// machine, so the level and experience of the last respin's answer are also handed to the
    /// game session when the respin round ends.
    /// </summary>
    public class RespinExperienceComponent : ExperienceComponent, IListener<End>
    {
        public override void Subscribe()
        {
            base.Subscribe();
            MachineEnvironment.EventAggregator.AddListener(this);
        }

        public override void Unsubscribe()
        {
            MachineEnvironment?.EventAggregator.RemoveListener(this);
            base.Unsubscribe();
        }

        public void Handle(End message)
        {
            UpdateExperience(CurrentResponse, PreviousResponse);
        }
    }
}
