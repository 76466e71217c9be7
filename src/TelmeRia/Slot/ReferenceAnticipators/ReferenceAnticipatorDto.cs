using TelmeRia.Core.AnimationActivators;

namespace TelmeRia.Slot.ReferenceAnticipators
{
    /// <summary>
    /// What the anticipator scene is searched with (the resource convention's names), and the
    /// activators made from it for the foreground and the background anticipators.
    /// </summary>
    public class ReferenceAnticipatorDto
    {
        public string AnticipatorsContainerTemplate;
        public string AnticipatorsBgContainerTemplate;
        public string SlotStartTemplate;
        public string AnticipatorTemplate;
        public string AnticipatorBgTemplate;
        public int[] AnticipationIcons;
        public IReelAnimationActivator AnticipatorsActivator;
        public IReelAnimationActivator AnticipatorsBgActivator;
    }
}
