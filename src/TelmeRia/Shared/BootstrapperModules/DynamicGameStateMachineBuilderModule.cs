using Autofac;
using TelmeRia.Slot.Actions.Lines;
using TelmeRia.Slot.Actions.Lines.Animations;

namespace TelmeRia.Shared.BootstrapperModules
{
    /// <summary>
    /// The default animation components that DynamicGameStateMachineIocBuilder puts in place of
    /// the action plan builder, and the win-line action factory over the machine's win-line action providers.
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
            builder.RegisterType<WinLineActionFactory>().InstancePerLifetimeScope();
        }
    }
}
