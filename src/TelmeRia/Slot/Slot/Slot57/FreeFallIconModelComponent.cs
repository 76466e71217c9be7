using ReelsEngine;
using TelmeRia.Shared;
using TelmeRia.Shared.Slot.SlotCommon.Slot57;
using TelmeRia.Slot.EnvironmentComponents;

namespace TelmeRia.Slot.Slot.Slot57
{
    /// <summary>
    /// Builds the free fall machines' icon model: the icons collect the line animation "anim0" and the
    /// explosion "anim1" that FreeFallActionPlanBuilderComponent hands the free fall action plan builder.
    /// </summary>
    internal class FreeFallIconModelComponent : DefaultIconModelComponent
    {
        protected override IIconModel CreateIconModel()
        {
            var convention = _slotParams.ResourceConvention;
            _icons = Utils.Load(_resourceFactory, convention.IconsSceneName);
            InitializeIcons();
            var nameConvention = new DefaultIconNameConvention(convention.StaticIconNamePattern, convention.AnimIconNamePattern);
            return new FreeFallIconModel(_icons, _scene, nameConvention, _slotParams.LongIcons, "anim0", "anim1");
        }
    }
}
