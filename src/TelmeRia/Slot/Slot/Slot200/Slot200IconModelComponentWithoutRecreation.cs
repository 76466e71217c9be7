/*
 * Builds one SymbolIconModel on the first call and then returns that same instance for every
 * engine index.
 */
#nullable disable
using TelmeRia.Core.BaseGame;
using TelmeRia.Core.Icons;
using TelmeRia.Shared.Slot.MultiEngine;
using TelmeRia.Slot.MultiEngine;
using ReelsEngine;

namespace TelmeRia.Slot.Slot.Slot200
{
  internal class Slot200IconModelComponentWithoutRecreation : MultiEngineIconModelComponent
  {
    private IIconModel _iconModel;
    
    protected override IIconModel CreateCurrentIconModel(int engineIndex)
    {
      if (_iconModel == null)
      {
        // Built from the base class's icons, scene, name convention and super symbols, with the
        // resource convention's animation name as the only animation.
        _iconModel = new SymbolIconModel(_icons, _scene, _nameConvention, _slotParams.SuperSymbols, new []{_slotParams.ResourceConvention.AnimationName});
        return _iconModel;
      }
      
      return _iconModel;
    }
  }
}
