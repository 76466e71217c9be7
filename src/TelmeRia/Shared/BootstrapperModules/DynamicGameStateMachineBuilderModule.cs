using Autofac;
using TelmeRia.Slot.Actions.Lines.Animations;

namespace TelmeRia.Shared.BootstrapperModules
{
    /// <summary>
    /// The default animation components that DynamicGameStateMachineIocBuilder puts in place of
    /// the action plan builder.
    /// </summary>
    public class DynamicGameStateMachineBuilderModule : CommonGameStateMachineBuilderModule
    {
        protected override void Load(ContainerBuilder builder)
        {
            base.Load(builder);

            builder.RegisterType<RegularSpinAnimationComponent>().InstancePerLifetimeScope();
            builder.RegisterType<BonusAnimationComponent>().InstancePerLifetimeScope();
            builder.RegisterType<ScatterAnimationComponent>().InstancePerLifetimeScope();
            builder.RegisterType<FreeSpinAnimationComponent>().InstancePerLifetimeScope();
        }
    }
}
