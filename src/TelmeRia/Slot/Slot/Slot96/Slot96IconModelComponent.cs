/*
 * Builds the Slot96 icon model after loading the icon scene and passes it the resource
 * convention's animation name.
 */
using TelmeRia.Slot.SlotCommon;
using ReelsEngine;

namespace TelmeRia.Slot.Slot.Slot96
{
    class Slot96IconModelComponent : RightIconModelComponent
    {
        protected override IIconModel CreateIconModel()
        {
            LoadIconScene();
            return new Slot96IconModel(_icons, _soundsScene, NameConvention, _slotParams.ResourceConvention.AnimationName);
        }
    }
}
