/*
 * Autofac module for the Slot124 game, layered on the dynamic game-state-machine base module. It
 * sets the slot parameters, footer, icon model and draw order, spin animations, sounds, centering
 * and scale, all per lifetime scope. The icon-operations and freeze components are bound both
 * under their interfaces and as their own types. The two nudging components resolve those
 * components by concrete type, so the regular and free-spins nudgers share the same freeze
 * instance.
 */
using Autofac;
using TelmeRia.Slot.Slot.Slot124;
using TelmeRia.Slot.SlotCommon;
using Monosyne;
using Slots.Common.Utils;
using TypeExtensions = Slots.Common.Utils.TypeExtensions;
using TelmeRia.Shared.Slot.Components.Sounds;
using TelmeRia.Slot.Actions.Lines.Animations;
using TelmeRia.Shared.BootstrapperModules;
using TelmeRia.Slot.Components;
using TelmeRia.Slot.EnvironmentComponents;
using TelmeRia.Slot.Footer;

namespace TelmeRia.Slot.BootstrapperModules
{
    public class Slot124BuilderModule : DynamicGameStateMachineBuilderModule
    {
        protected override void Load(ContainerBuilder builder)
        {
            base.Load(builder);

            builder.Register(c => new Slot124SlotParams()).As<IGraphicsSlotParams>().InstancePerLifetimeScope();
            builder.RegisterType<FooterWithTotalWinComponent>().As<FooterComponent>().InstancePerLifetimeScope();
            builder.RegisterType<TotalWinAnimationComponent>().InstancePerLifetimeScope();
            builder.RegisterType<SymbolIconModelComponent>().As<DefaultIconModelComponent>().InstancePerLifetimeScope();
            // The scatter icon list is passed as both constructor arguments.
            builder.Register(c => new  DefaultIconsDrawOrderComponent(Slot124Constants.ScatterIconList,Slot124Constants.ScatterIconList))
                .InstancePerLifetimeScope();

            builder.RegisterType<Slot124RegularSpinAnimationComponent>().As<RegularSpinAnimationComponent>()
                .InstancePerLifetimeScope();          
            builder.RegisterType<Slot124FreeSpinAnimationComponent>().As<FreeSpinAnimationComponent>().InstancePerLifetimeScope();

            // AsSelf is needed alongside As<I>: without it, the concrete-type lookups in the
            // nudging registrations below would fail to resolve.
            builder.RegisterType<Slot124IconOperationsComponent>().As<IIconOperationsComponent>().AsSelf().InstancePerLifetimeScope();
            builder.RegisterType<Slot124FreeSpinsIconOperationsComponent>().As<IIconFreeSpinsOperationsComponent>().AsSelf().InstancePerLifetimeScope();
            builder.RegisterType<Slot124FreezeComponent>().As<ISlotActionsHelper>().AsSelf().InstancePerLifetimeScope();
            // Regular nudging receives TypeExtensions.GetArray<int>(2), while free-spins nudging
            // receives Slot124Constants.FreeSpinsNudgingList. Each nudger pairs with its matching
            // icon-operations component.
            builder.Register(c => new Slot124OrdinaryNudgingComponent(c.Resolve<Slot124IconOperationsComponent>(),
                c.Resolve<Slot124FreezeComponent>(),
                TypeExtensions.GetArray<int>(2)))
                .InstancePerLifetimeScope();
            builder.Register(c => new Slot124FreeSpinsNudgingComponent(c.Resolve<Slot124FreeSpinsIconOperationsComponent>(),
                    c.Resolve<Slot124FreezeComponent>(),
                    Slot124Constants.FreeSpinsNudgingList))
                .InstancePerLifetimeScope();


            builder.RegisterType<RandomSlotSoundsComponent>().InstancePerLifetimeScope();
            builder.RegisterType<CustomAnticipatorsReelSoundModelComponent>().InstancePerLifetimeScope();
            builder.Register(c => new AlternativeFreeSpinsBgSoundComponent(new[] { "reels_spin_0" }))
                .InstancePerLifetimeScope();
            builder.RegisterType<SlotCenteringComponentLayout>().As<SlotCenteringComponent>().InstancePerLifetimeScope();

            // Register<ScaleComponent> fixes the exposed service type to ScaleComponent. The
            // vector values differ from Slot122's, and the second vector has equal x and y.
            builder.Register<ScaleComponent>(c => new ScaleComponent(new Vector2D(-77f, -18f)
            , new Vector2D(1.165f, 1.165f))).InstancePerLifetimeScope();
        }
    }
}
