/*
 * Level indicator whose animation state follows the tier. SetLevel builds a "tierN" state name,
 * keeps it for the base class to read through AnimState, and posts it to the scene at once.
 */
using TelmeRia.Slot.Slot.Slot154.BreakingTiles;
using Monosyne.Ext;
using Monosyne.Scene.V3;
using ReelsEngine.V2ToV3Migration;

namespace TelmeRia.Slot.Slot.Slot171.BreakingTiles
{
    internal class Slot171LevelItem : Slot154LevelItem, ILevelItemWithLevel
    {
        /// <summary>
        /// This is null until SetLevel is first called.
        /// </summary>
        private string _animState;
        protected override string AnimState => _animState;

        public Slot171LevelItem(ControlNode scene, ISoundPlayerWrapper sound, int index, ContainerNode targetHolder) 
            : base(scene, sound, index, targetHolder)
        {
        }

        public void SetLevel(int level)
        {
            _animState = $"tier{level}";
            _scene.PostStateMachineEvent(_animState);
        }
    }
}
