/*
 * Supplies the scene node ids and state machine event names for one group of movable icons. Only
 * the holder and sound ids depend on the constructor name; all the others are fixed strings.
 */
using TelmeRia.Slot.Slot.Slot182.Bugs;

namespace TelmeRia.Slot.Slot.Slot268.Moving
{
    public class MovableIconsNameConvention : IMovableIconsNameConvention
    {
        private readonly string _name;

        public MovableIconsNameConvention(string name)
        {
            _name = name;
        }

        public string IconsHolderId => $"{_name}_holder";
        public string IconSoundId => $"{_name}_sound";
        /// <summary>
        /// This is a format pattern filled with a grid position, so position 7 resolves to node
        /// icon_7.
        /// </summary>
        public string IconPattern => "icon_{0}";
        public string IconMoveAnimationId => "move";
        public string ChangeAnimationId => "merge";
        public string LeaveAnimationId => "leave";
        public string ActiveIconStateId => "static";
        public string InactiveIconStateId => "default";
        public string ShowIconStateId => "show";
        public string HideIconStateId => "hide";
    }
}
