/*
 * Supplies the scene-node ids and state-machine event names for one character's movable icons.
 * Most values are the constructor's name plus a suffix. The icon pattern, the change event and the
 * inactive, show and hide states are fixed strings, so they are the same for every name.
 */
using TelmeRia.Slot.Slot.Slot182.Bugs;

namespace TelmeRia.Slot.Slot.Slot214.Moving
{
    public class CharacterNameConvention : IMovableIconsNameConvention
    {
        private readonly string _name;

        public CharacterNameConvention(string name)
        {
            _name = name;
        }

        public string IconsHolderId
        {
            // With a name of "a" this gives "a_holder". The move, leave, sound and active-state
            // ids are built the same way.
            get { return _name + "_holder"; }
        }

        public string IconSoundId
        {
            get { return _name + "_sound"; }
        }

        public string IconPattern
        {
            // string.Format fills this with a zero-based grid index, so index 7 becomes "icon_7".
            get { return "icon_{0}"; }
        }

        public string IconMoveAnimationId
        {
            get { return _name + "_move"; }
        }

        public string ChangeAnimationId
        {
            get { return "change"; }
        }

        public string LeaveAnimationId
        {
            get { return _name + "_leave"; }
        }

        public string ActiveIconStateId
        {
            get { return _name + "_static"; }
        }

        public string InactiveIconStateId
        {
            get { return "default"; }
        }

        public string ShowIconStateId
        {
            get { return "show"; }
        }

        public string HideIconStateId
        {
            get { return "hide"; }
        }
    }
}
