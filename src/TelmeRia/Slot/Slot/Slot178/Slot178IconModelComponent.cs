/*
 * Supplies one shared Slot178SymbolIconModel for every engine, built lazily from the first
 * engine's super symbols.
 */
using TelmeRia.Shared.Slot.MultiEngine;
using TelmeRia.Slot.MultiEngine;
using ReelsEngine;

namespace TelmeRia.Slot.Slot.Slot178
{
    class Slot178IconModelComponent : IconModelComponentWithoutRecreation
    {

        protected IIconModel _iconModel;
        protected MultiEngineMachineEnvironment _multiEnvironment;

        protected override IIconModel CreateIconModel()
        {
            // Stored before the base call; an environment that is not a
            // MultiEngineMachineEnvironment leaves it null.
            _multiEnvironment = MachineEnvironment as MultiEngineMachineEnvironment;

            return base.CreateIconModel();
        }

        protected override IIconModel CreateCurrentIconModel(int engineIndex)
        {
            // engineIndex is ignored: the first call creates the model and later calls return the
            // same one.
            if (_iconModel == null)
            {
                return _iconModel = new Slot178SymbolIconModel(_icons, _scene, _nameConvention, 
                    _multiEnvironment.MultiSlotParams.Params[0].SuperSymbols, _resourceConvention.AnimationName);
            }
            
            return _iconModel;
        }
    }
}
