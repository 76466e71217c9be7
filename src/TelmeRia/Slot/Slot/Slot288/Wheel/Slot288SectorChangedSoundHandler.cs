/*
 * Plays the wheel tick on each sector change by posting tick_1 and then tick_2 to the sounds_wheel
 * node. That node is looked up in the sound scene on first use, not at construction, and the
 * sector argument is ignored.
 */
using System;
using TelmeRia.Slot.Scene;
using TelmeRia.Slot.Wheel;
using Monosyne.Ext;
using Monosyne.Scene.V3;

namespace TelmeRia.Slot.Slot.Slot288.Wheel
{
    public class Slot288SectorChangedSoundHandler : IWheelSectorChangedSoundHandler
    {
        private readonly Lazy<ControlNode> _soundHolder;

        public Slot288SectorChangedSoundHandler(ISlotSceneProvider sceneProvider)
        {
            _soundHolder = new Lazy<ControlNode>(() =>
                sceneProvider.SoundScene.FindById<ControlNode>("sounds_wheel"));
        }

        public void HandleSectorChanged(IWheelSector sector)
        {
            _soundHolder.Value.PostStateMachineEvent("tick_1");
            _soundHolder.Value.PostStateMachineEvent("tick_2");
        }
    }
}
