/*
 * Plugs the slot-specific icon model into the symbol icon model component. The animation
 * parameters are passed on to it so it can build per-reel variants.
 */
using TelmeRia.Slot.Slot.Slot148.RandomWild;
using TelmeRia.Slot.SlotCommon;
using ReelsEngine;

namespace TelmeRia.Slot.Slot.Slot148
{
    internal class Slot148IconModelComponent : SymbolIconModelComponent
    {
        private readonly IRandomWildAnimationParameters _parameters;

        public Slot148IconModelComponent(IRandomWildAnimationParameters parameters)
        {
            _parameters = parameters;
        }

        /// <summary>
        /// Passes the base component's icon and sound scenes, super symbols and animation name,
        /// plus the stored parameters.
        /// </summary>
        protected override IIconModel IconModel(IIconNameConvention nameConvention)
        {
            return new Slot148IconModel(_icons, _scene, nameConvention, _slotParams.SuperSymbols,
                _parameters, _slotParams.ResourceConvention.AnimationName);
        }
    }
}
