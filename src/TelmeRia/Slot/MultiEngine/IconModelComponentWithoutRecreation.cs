using TelmeRia.Core.Icons;
using ReelsEngine;

namespace TelmeRia.Slot.MultiEngine
{
    /// <summary>
    /// Multi-engine icon models made once: every engine shares one model over the machine's icons
    /// scene, with the machine's super symbols.
    /// </summary>
    public class IconModelComponentWithoutRecreation : MultiEngineIconModelComponent
    {
        private IIconModel _iconModel;

        protected override IIconModel CreateCurrentIconModel(int engineIndex)
        {
            return _iconModel ??= new SymbolIconModel(_icons, _scene, _nameConvention, _slotParams.SuperSymbols,
                new[] { _resourceConvention.AnimationName });
        }
    }
}
