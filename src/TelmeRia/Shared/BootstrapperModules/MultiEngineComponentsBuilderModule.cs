using Autofac;
using TelmeRia.Shared.Slot.EnvironmentComponents;
using TelmeRia.Shared.Slot.MultiEngine;
using TelmeRia.Slot.EnvironmentComponents;
using TelmeRia.Slot.MultiEngine;
using TelmeRia.Slot.SlotCommon;

namespace TelmeRia.Shared.BootstrapperModules
{
    /// <summary>
    /// A machine of several reel engines: each engine gets its own icon enumerator, icon model, icon and animated icon
    /// render objects and lines renderer, and the reel engine component drives them all.
    /// </summary>
    public class MultiEngineComponentsBuilderModule : DynamicGameStateMachineBuilderModule
    {
        protected override void Load(ContainerBuilder builder)
        {
            base.Load(builder);

            builder.RegisterType<MultiEngineIconEnumeratorComponent>().As<IconEnumeratorComponent>().InstancePerLifetimeScope();
            builder.RegisterType<MultiEngineIconModelComponent>().As<DefaultIconModelComponent>().InstancePerLifetimeScope();
            builder.RegisterType<MultiEngineIconRenderObjectComponent>().As<IconRenderObjectComponent>().InstancePerLifetimeScope();
            builder.RegisterType<MultiEngineAnimRenderObjectComponent>().As<AnimRenderObjectComponent>().InstancePerLifetimeScope();
            builder.RegisterType<MultiEngineLineRendererComponent>().As<LineRendererComponent>().InstancePerLifetimeScope();
            builder.Register(c => new MultiEngineReelEngineComponent()).As<ReelEngineComponentBase>().InstancePerLifetimeScope();
        }
    }
}
