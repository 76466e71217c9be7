/*
 * Marks the wild feature active on Start and Recovery messages. On End, it hides the wild
 * indicator icons before clearing the flag.
 */
using TelmeRia.Core.EventArgs.FreeSpins;

using Slots.Common;

namespace TelmeRia.Slot.Slot.Slot188
{
    class Slot188WildReelComponent : WildReelComponent, IListener<Start>, IListener<Recovery>, IListener<End>
    {
        public Slot188WildReelComponent(int wildIconId) : base(wildIconId)
        {
        }

        public void Handle(Start message) { IsFeatureActive = true; }

        public void Handle(Recovery message) { IsFeatureActive = true; }

        public void Handle(End message)
        {
            HideWildIndicatorsIcons();
            IsFeatureActive = false;
        }
    }
}
