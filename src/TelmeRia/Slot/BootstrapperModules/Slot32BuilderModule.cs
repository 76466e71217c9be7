/*
 * Configures machine 32 on the common game-state-machine base. It sets graphics params to the
 * Slot31Scene31 scene with no footer in the mini game, and registers spin sound, icon model,
 * centering, anticipator reel sound and regular spin animation components, each shared per
 * lifetime scope.
 */
using Autofac;
using ContentSystem.Scenes;
using TelmeRia.Shared.BootstrapperModules;
using TelmeRia.Shared.OutOfcoins;
using TelmeRia.Shared.Slot.Components.Sounds;
using TelmeRia.Shared.Slot.SoundsComponents;
using TelmeRia.Slot.Actions.Lines.Animations;
using TelmeRia.Slot.Components;
using TelmeRia.Slot.EnvironmentComponents;
using TelmeRia.PririTix;
using TelmeRia.Slot.SlotCommon;
using TelmeRia.Slot.SoundsComponents;

namespace TelmeRia.Slot.BootstrapperModules
{
    public class Slot32BuilderModule : CommonGameStateMachineBuilderModule
    {
        protected override void Load(ContainerBuilder builder)
        {
            base.Load(builder);

            builder.Register(c =>
                    new DefaultGraphicsSlotParams()
                    {
                        SceneVersion = SceneVersion.Slot31Scene31,
                        ShowFooterInMiniGame = false
                    })
                .As<IGraphicsSlotParams>()
                .InstancePerLifetimeScope();

            // Consumers resolving SpinSoundModelsComponent receive this derived type instead;
            // because it is registered after base.Load, it takes precedence over any earlier
            // registration of that service.
            builder.RegisterType<ImmediatelyStopSpinSoundModelWithGameStateMachineComponent>().As<SpinSoundModelsComponent>().InstancePerLifetimeScope();

            builder.RegisterType<SymbolIconModelComponent>().As<DefaultIconModelComponent>().InstancePerLifetimeScope();
            builder.RegisterType<SlotCenteringComponentLayout>().As<SlotCenteringComponent>().InstancePerLifetimeScope();
            builder.RegisterType<CustomAnticipatorsReelSoundModelComponent>().InstancePerLifetimeScope();

            builder.RegisterType<RegularSpinAnimationComponent>().InstancePerLifetimeScope();
        }
    }
}
