/*
 * Slot96 settings: V3 scenes, the spin-in-action footer, and an icon enumerator sized by the base
 * reel and line counts.
 */
using TelmeRia.Slot.SlotCommon;
using TelmeRia.Slot.Slot.Slot49;
using ReelsEngine;

namespace TelmeRia.Slot.Slot.Slot96
{
    internal class Slot96Params : NWaysGraphicsSlotParams
    {
        public Slot96Params()
        {
            SceneVersion = ContentSystem.Scenes.SceneVersion.V3;
            FooterType = FooterType.SpinInAction;
        }

        public override IIconEnumerator CreateIconEnumerator()
        {
            return new Slot96IconEnumerator(base.ReelCount, base.LineCount);
        }
    }
}
