/*
 * Configures machine 38 on the common components base rather than a game-state-machine one. It
 * registers graphics params with a line count and wild enumerator of 4, a wild activator, a
 * multiplier footer, the centering layout, a scale component and an indicator-correction
 * component, each shared per lifetime scope.
 */
using Autofac;
using ContentSystem.Scenes;
using TelmeRia.Core.Icons;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Shared.BootstrapperModules;
using TelmeRia.Shared.OutOfcoins;
using TelmeRia.Shared.Popups.Paytable;
using TelmeRia.Shared.Slot.ExtraWinsComponents.Configurations;
using TelmeRia.Slot.Components;
using TelmeRia.Slot.EnvironmentComponents;
using TelmeRia.PririTix;
using TelmeRia.Slot.Footer;
using TelmeRia.Slot.Slot.Slot38;
using TelmeRia.Slot.SlotCommon;
using Monosyne;

namespace TelmeRia.Slot.BootstrapperModules
{
    public class Slot38BuilderModule : CommonComponentsBuilderModule
    {
        protected override void Load(ContainerBuilder builder)
        {
            base.Load(builder);

            // LineCount and the BaseWildEnumerator argument are both 4; the cast matches the
            // WildEnumerator property's interface type.
            builder.Register(c =>
                    new DefaultGraphicsSlotParams()
                    {
                        LineCount = 4,
                        WildEnumerator = (IWildEnumerator)new BaseWildEnumerator(4),
                        SceneVersion = SceneVersion.Slot31Scene31
                    })
                .As<IGraphicsSlotParams>()
                .InstancePerLifetimeScope();

            // The 5 is supplied by type to the activator's int constructor parameter.
            builder.RegisterType<SimpleWildActivatorComponent>().WithParameter(TypedParameter.From(5)).InstancePerLifetimeScope();

            builder.RegisterType<FooterWithMultiplierComponent>().As<FooterComponent>().InstancePerLifetimeScope();
            builder.RegisterType<SlotCenteringComponentLayout>().As<SlotCenteringComponent>().InstancePerLifetimeScope();

            // Built by hand because the container cannot supply the fixed vectors (0, 14) and
            // Vector2D.One.
            builder.Register(_ => new ScaleComponent(new Vector2D(0, 14), Vector2D.One))
                .InstancePerLifetimeScope();

            builder.RegisterType<Slot38IndicatorCorrectionComponent>().InstancePerLifetimeScope();
        }
    }
}
