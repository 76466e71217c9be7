/*
 * Builds this slot's icon model. It loads the icons scene named by the resource convention, runs
 * the inherited icon setup, and passes the icons, scene, a static/animated name convention, the
 * long-icon list and the single configured animation name to Slot83IconModel.
 */
using TelmeRia.Slot.EnvironmentComponents;
using ReelsEngine;

namespace TelmeRia.Slot.Slot.Slot83
{
    internal class Slot83IconModelComponent : DefaultIconModelComponent
    {
        protected override IIconModel CreateIconModel()
        {
            _icons = _resourceFactory.Load<Monosyne.Scene.V3.AbstractNode>(_slotParams.ResourceConvention.IconsSceneName);
            InitializeIcons();
            IIconNameConvention iconNameConvention = new DefaultIconNameConvention(_slotParams.ResourceConvention.StaticIconNamePattern, _slotParams.ResourceConvention.AnimIconNamePattern);

            return new Slot83IconModel(
                _icons,
                _scene,
                iconNameConvention,
                _slotParams.LongIcons,
                new[] { _slotParams.ResourceConvention.AnimationName });
        }
    }
}
