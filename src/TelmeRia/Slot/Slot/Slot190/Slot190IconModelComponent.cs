/*
 * Builds the icon model lazily and caches it, so every engine index shares one Slot109IconModel
 * built with the first slot params' super symbols.
 */
using TelmeRia.Slot.Slot.Slot109;
using TelmeRia.Slot.Slot.Slot155;
using ReelsEngine;

namespace TelmeRia.Slot.Slot.Slot190
{
    class Slot190IconModelComponent : Slot155IconModelComponent
    {
        protected override IIconModel CreateCurrentIconModel(int engineIndex)
        {
            return _iconModel ?? 
                (_iconModel = new Slot109IconModel(_icons, _scene, _nameConvention, _multiEnvironment.MultiSlotParams.Params[0].SuperSymbols, new[] { _resourceConvention.AnimationName }));
        }
    }
}
