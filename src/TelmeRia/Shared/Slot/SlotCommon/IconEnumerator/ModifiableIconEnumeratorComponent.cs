using System.Collections.Generic;
using System.Linq;
using TelmeRia.Slot;
using TelmeRia.Slot.SlotCommon;

namespace TelmeRia.Shared.Slot.SlotCommon.IconEnumerator
{
    /// <summary>
    /// Gives the icon enumerator the start response's initial and spun reels after the given
    /// modifiers have changed copies of them (the response itself keeps its reels).
    /// </summary>
    public class ModifiableIconEnumeratorComponent : IconEnumeratorComponent
    {
        private readonly IViewReelsModifier _initialReelsModifier;
        private readonly IViewReelsModifier _spinedReelsModifier;

        public ModifiableIconEnumeratorComponent(IViewReelsModifier initialReelsModifier, IViewReelsModifier spinedReelsModifier)
        {
            _initialReelsModifier = initialReelsModifier;
            _spinedReelsModifier = spinedReelsModifier;
        }

        protected override List<List<int>> GetInitialReels => Copy(base.GetInitialReels).ApplyModifier(_initialReelsModifier);

        protected override List<List<int>> GetSpinedReels => Copy(base.GetSpinedReels).ApplyModifier(_spinedReelsModifier);

        private static List<List<int>> Copy(List<List<int>> reels)
        {
            return reels?.Select(reel => reel.ToList()).ToList();
        }
    }
}
