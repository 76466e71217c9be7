/*
 * Registers one slot game's components on top of the common game-state-machine module, with its
 * graphics parameters also deciding the reel engine's braking offset. Other registrations replace
 * the footer, icon enumerator, centering and action plan builder. They also add fast cash, welcome
 * sound, draw order and icon model components, each shared per lifetime scope.
 */
using Autofac;
using TelmeRia.Shared.BootstrapperModules;
using TelmeRia.Shared.Managers;
using TelmeRia.Shared.Slot.EnvironmentComponents;
using TelmeRia.Slot.Components;
using TelmeRia.Slot.EnvironmentComponents;
using TelmeRia.Slot.Footer;
using TelmeRia.Slot.Slot.Slot77;
using TelmeRia.Slot.SlotCommon;
using Monosyne;
using System.Linq;

namespace TelmeRia.Slot.BootstrapperModules
{
    public class Slot77BuilderModule : CommonGameStateMachineBuilderModule
    {
        protected override void Load(ContainerBuilder builder)
        {
            base.Load(builder);
            builder.RegisterType<StaticLinesBetManager>().AsSelf().As<GameFeatureManager>().InstancePerLifetimeScope();
            builder.Register(c => new ScaleComponent(new Vector2D(-43, 5), new Vector2D(1.085f, 1.085f))).InstancePerLifetimeScope();
            // Also registered as its own type, which the reel engine factory below relies on.
            builder.RegisterType<JekyllsJackpotGraphicsSlotParams>().AsSelf().As<IGraphicsSlotParams>().InstancePerLifetimeScope();
            // The offset is the length of the longest StackedIcons entry, so lengths 1, 3 and 2
            // give 3. It is computed when the engine is resolved, and an empty StackedIcons makes
            // Max throw InvalidOperationException.
            builder.Register(c => new BrakingOffsetReelEngineComponent(c.Resolve<JekyllsJackpotGraphicsSlotParams>().StackedIcons.Max(x=>x.Length))).As<ReelEngineComponentBase>().InstancePerLifetimeScope();
            builder.RegisterType<FooterWithGameStateMachine<FooterWithoutLines>>().As<FooterComponent>().InstancePerLifetimeScope();
            builder.RegisterType<GameConfigIconEnumeratorComponent>().As<IconEnumeratorComponent>().InstancePerLifetimeScope();
            builder.RegisterType<SlotCenteringComponentLayout>().As<SlotCenteringComponent>().InstancePerLifetimeScope();
            builder.RegisterType<JekyllsJackpotActionPlanBuilderComponent>().As<BaseActionPlanBuilderComponent>().InstancePerLifetimeScope();
            builder.RegisterType<JekyllsJackpotFastCashComponent>().InstancePerLifetimeScope();
            builder.RegisterType<WelcomeSoundComponent>().InstancePerLifetimeScope();
            builder.RegisterType<JekyllsJackpotIconsDrawOrderComponent>().InstancePerLifetimeScope();
            builder.RegisterType<JekyllsJackpotIconModelComponent>().InstancePerLifetimeScope();
        }
    }
}
