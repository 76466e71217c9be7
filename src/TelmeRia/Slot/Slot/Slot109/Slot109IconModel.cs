using System.Collections.Generic;
using Monosyne.Components;
using ReelsEngine;
using TelmeRia.Core.Icons;

namespace TelmeRia.Slot.Slot.Slot109
{
    /// <summary>
    /// Slot 109's icon model: the symbol icon model over its super symbols (the zeus stacks 2 and 14
    /// that Slot109TightenComponent nudges); Slot190 builds its shared model from it.
    /// </summary>
    public class Slot109IconModel : SymbolIconModel
    {
        public Slot109IconModel(GameComponent iconsScene, GameComponent soundsScene, IIconNameConvention nameConvention,
            IList<Symbol> superSymbols, params string[] animationNames)
            : base(iconsScene, soundsScene, nameConvention, superSymbols, animationNames)
        {
        }
    }
}
