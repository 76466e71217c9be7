/*
 * Registers one slot game's components on top of the common components module. These are default
 * graphics parameters with version-2 scenes, a big-icons component fed an asset path pattern, its
 * action plan builder, fixed scaling and a start animation, each once per lifetime scope.
 */
using Autofac;
using TelmeRia.Shared.BootstrapperModules;
using TelmeRia.Slot.EnvironmentComponents;
using TelmeRia.Slot.Slot.Slot73;
using TelmeRia.Slot.SlotCommon;
using ContentSystem.Scenes;
using Monosyne;

namespace TelmeRia.Slot.BootstrapperModules
{
    public class Slot73BuilderModule : CommonComponentsBuilderModule
    {
        protected override void Load(ContainerBuilder builder)
        {
            base.Load(builder);
            builder.Register(c => new DefaultGraphicsSlotParams
            {
                SceneVersion = SceneVersion.V2
            }).As<IGraphicsSlotParams>().InstancePerLifetimeScope();
            builder.RegisterType<Slot73BigIconsComponent>()
            .WithParameter(new TypedParameter(typeof(string), "slot/icons/icon_{0}/{1}_3.object")).InstancePerLifetimeScope();
            builder.RegisterType<Slot73ActionPlanBuilderComponent>().As<BaseActionPlanBuilderComponent>().InstancePerLifetimeScope();
            
            builder.Register(c => new ScaleComponent(new Vector2D(-39, 0), new Vector2D(1.1f, 1.1f))).InstancePerLifetimeScope();

            // Created by a lambda with explicit arguments, so the component is registered only as
            // its own type and container parameters do not apply.
            builder.Register(c => new StartSlotAnimationComponent("sound", false)).InstancePerLifetimeScope();
        }
    }
}
