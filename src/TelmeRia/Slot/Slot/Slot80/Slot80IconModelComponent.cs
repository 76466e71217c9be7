/*
 * Loads the icons scene and runs the inherited icon initialization. It builds a name convention
 * from the static and animated icon name patterns. It then creates this slot's icon model with the
 * long icons and the configured animation name.
 */
using TelmeRia.Slot.EnvironmentComponents;
using Monosyne.Scene.V3;
using ReelsEngine;

namespace TelmeRia.Slot.Slot.Slot80
{
    class Slot80IconModelComponent : DefaultIconModelComponent
    {
        protected override IIconModel CreateIconModel()
        {
            _icons = _resourceFactory.Load<AbstractNode>(_slotParams.ResourceConvention.IconsSceneName);
            InitializeIcons();
            var nameConvention = new DefaultIconNameConvention(_slotParams.ResourceConvention.StaticIconNamePattern,
                _slotParams.ResourceConvention.AnimIconNamePattern);
            return new Slot80IconModel(_icons as AbstractNode, _scene, nameConvention,
                _slotParams.LongIcons, _slotParams.ResourceConvention.AnimationName);
        }
    }
}
