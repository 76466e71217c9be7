using ReelsEngine;
using TelmeRia.Core.Icons;
using TelmeRia.Slot.SlotCommon;

namespace TelmeRia.Slot.Slot.Slot109
{
    /// <summary>
    /// Gives the machine Slot109IconModel over the slot params' super symbols.
    /// </summary>
    internal class Slot109IconModelComponent : SymbolIconModelComponent
    {
        protected override IIconModel IconModel(IIconNameConvention nameConvention)
        {
            return new Slot109IconModel(_icons, _scene, nameConvention, _slotParams.SuperSymbols,
                _slotParams.ResourceConvention.AnimationName);
        }
    }
}
