/*
 * Config holding, for each button index, the text pieces printed before that button's multipliers.
 */
using System.Collections.Generic;

namespace TelmeRia.Slot.Slot.Slot249.FeatureBet
{
    public class Slot249ButtonMultiplier
    {
        public IList<IList<string>> ButtonMultiplierList { get; set; }
    }
}
