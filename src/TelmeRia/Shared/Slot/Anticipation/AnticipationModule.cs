using Autofac;
using TelmeRia.Shared.Slot.Anticipation.Calculator;

namespace TelmeRia.Shared.Slot.Anticipation
{
    /// <summary>
    /// One anticipation provider per slot scope, and the one-per-reel calculator as the default
    /// calculator. The machine registers the calculator config, the reel anticipator factory and
    /// its controller.
    /// </summary>
    public class AnticipationModule : Module
    {
        protected override void Load(ContainerBuilder builder)
        {
            builder.RegisterType<AnticipationProvider>().As<IAnticipationProvider>().InstancePerLifetimeScope();
            builder.RegisterType<OnePerReelCalculator>().As<IAnticipatorCalculator>().InstancePerLifetimeScope();
        }
    }
}
