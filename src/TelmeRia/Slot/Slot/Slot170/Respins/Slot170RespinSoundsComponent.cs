/*
 * After base setup, looks up the sound "icon_special_moon_win" in the sounds scene. It assigns
 * that sound to the respins win, box exit and box enter slots.
 */
namespace TelmeRia.Slot.Slot.Slot170.Respins
{
    using Slot137.Respins;
    using Slots.Common.Utils.Machines;

    public class Slot170RespinSoundsComponent : Slot137RespinSoundsComponent
    {
        public override void Initialize()
        {
            base.Initialize();

            var animationHolder = MachineEnvironment.SoundsScene;
            RespinsWinSound = animationHolder.FindSound("icon_special_moon_win");
            RespinBoxExitSound = animationHolder.FindSound("icon_special_moon_win");
            RespinBoxEnterSound = animationHolder.FindSound("icon_special_moon_win");
        }
    }
}
