/*
 * Lists icon ids 19 to 28 as the icons to substitute and maps each of them to icon 2.
 */
using TelmeRia.Slot.Slot.Slot134.SubstituteWild;
using System.Linq;

namespace TelmeRia.Slot.Slot.Slot135.WildAnimations
{
    internal class Slot135SubstituteIconsHolder : ISubstituteIconsHolder
    {
        public int[] ActivatedIcons { get; }

        public Slot135SubstituteIconsHolder()
        {
            ActivatedIcons = Enumerable.Range(19, 10).ToArray();
        }

        public int GetSubstituteIconId(int iconId)
        {
            // The result is 2 whatever id is passed in.
            return 2;
        }
    }
}
