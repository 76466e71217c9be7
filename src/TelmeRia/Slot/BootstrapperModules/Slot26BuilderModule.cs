/*
 * Configures the Autofac container for one slot scene. It first adds the common component
 * registrations from its base module. It then registers the scene parameters and maps several base
 * component types to specialized implementations. Last, it wires a pick-icon scatter game to a
 * scatter configuration.
 */
using Autofac;
using TelmeRia.Shared.BootstrapperModules;
using TelmeRia.Shared.Slot.SoundsComponents;
using TelmeRia.Slot.Components;
using TelmeRia.Slot.Footer;
using TelmeRia.Slot.SlotCommon;
using ContentSystem.Scenes;
using TelmeRia.Slot.EnvironmentComponents;
using TelmeRia.Slot.Slot.Slot26;
using TelmeRia.Slot.Slot.Slot48;
using TelmeRia.Slot.SoundsComponents;
using TelmeRia.Shared.Slot.ScatterGame;

namespace TelmeRia.Slot.BootstrapperModules
{
    public class Slot26BuilderModule : CommonComponentsBuilderModule
    {
        protected override void Load(ContainerBuilder builder)
        {
            // Base registrations must come first, because in Autofac the last registration of a
            // service wins and the mappings below rely on that.
            base.Load(builder);

            // One parameters object per scope: a V3 scene with the footer hidden during the mini
            // game.
            builder.Register(c => new DefaultGraphicsSlotParams
            {
                SceneVersion = SceneVersion.V3,
                ShowFooterInMiniGame = false
            }).As<IGraphicsSlotParams>().InstancePerLifetimeScope();

            // Resolving any of these base types in a scope yields the specialized subtype, shared
            // within that scope.
            builder.RegisterType<Slot26FooterComponent>().As<FooterComponent>().InstancePerLifetimeScope();
            builder.RegisterType<SymbolIconModelComponent>().As<DefaultIconModelComponent>().InstancePerLifetimeScope();
            builder.RegisterType<ImmediatelyStopSpinSoundModelComponent>().As<SpinSoundModelsComponent>().InstancePerLifetimeScope();    
            builder.RegisterType<SlotCenteringComponentLayout>().As<SlotCenteringComponent>().InstancePerLifetimeScope();
            
            // Shared per scope, so the scatter game below receives this same configuration
            // instance.
            builder.Register(c => new ScatterType(true, 3, "PICK A GIFT!", "back_button")).InstancePerLifetimeScope();
            // Registered only as its concrete type, so consumers must ask for
            // PickIconScatterGameComponent itself.
            builder.Register(c => new PickIconScatterGameComponent(c.Resolve<Slots.Common.IEventAggregator>(), c.Resolve<ScatterType>(), 3))
                   .InstancePerLifetimeScope();
        }
    }
}
