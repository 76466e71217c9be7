using Autofac;
using TelmeRia.Shared.Slot.EnvironmentComponents;
using TelmeRia.Shared.Slot.MultiEngine;

namespace TelmeRia.Shared.BootstrapperModules
{
    /// <summary>
    /// A machine of several reel engines: the reel engine component drives them all.
    /// </summary>
    public class MultiEngineComponentsBuilderModule : DynamicGameStateMachineBuilderModule
    {
        protected override void Load(ContainerBuilder builder)
        {
            base.Load(builder);

            builder.Register(c => new MultiEngineReelEngineComponent()).As<ReelEngineComponentBase>().InstancePerLifetimeScope();
        }
    }
}
