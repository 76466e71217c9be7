/*
 * Wires the 154 slot into Autofac by taking the Slot144 module's registrations and then adding or
 * replacing breaking-tiles, start-bonus, slot-params, scaling, sound and animation services. All
 * but the tiles component live once per lifetime scope, so consumers in one scope share them.
 */
using TelmeRia.Shared.Slot.Components.Sounds;
using TelmeRia.Slot.Actions.Lines.Animations;
using TelmeRia.Slot.Components;
using TelmeRia.Slot.Components.LandingAnimator;
using TelmeRia.Slot.SlotCommon;
using TelmeRia.Slot.EnvironmentComponents;
using TelmeRia.Slot.Slot.Slot154;
using TelmeRia.Slot.Slot.Slot154.Animation;
using TelmeRia.Slot.Slot.Slot154.BreakingTiles;
using Monosyne;

// ReSharper disable once CheckNamespace
namespace TelmeRia.Slot.BootstrapperModules
{
    using Autofac;

    public class Slot154BuilderModule : Slot144BuilderModule
    {
        protected override void Load(ContainerBuilder builder)
        {
            // Runs first so the registrations below come later and, since the last registration
            // wins in Autofac, replace base services of the same type.
            base.Load(builder);

            // No lifetime is set, so Autofac's default applies: each resolve builds a new
            // component with its own fresh parameters, tiles and progress bar.
            builder.Register(c => new Slot154BreakingTilesComponent(new Slot154BreakingTilesParameters(), new Slot154TileItems(), new Slot154ProgressBarItem()));

            // The false value is matched by type to the constructor's bool parameter.
            builder.RegisterType<ProgressiveStateMachineStartBonusComponent>().As<StartBonusComponent>().WithParameter(TypedParameter.From(false)).InstancePerLifetimeScope();
            builder.RegisterType<Slot154SlotParams>().As<IGraphicsSlotParams>().InstancePerLifetimeScope();
            builder.Register(c => new ScaleComponent(new Vector2D(-7, 10), new Vector2D(1.03f, 1.03f)))
                .InstancePerLifetimeScope();

            builder.RegisterType<CustomAnticipatorsReelSoundModelComponent>().InstancePerLifetimeScope();
            builder.RegisterType<Slot154FeatureBlastPanelComponent>().InstancePerLifetimeScope();
            builder.RegisterType<Slot154RegularSpinAnimationComponent>().As<RegularSpinAnimationComponent>().InstancePerLifetimeScope();
            builder.RegisterType<Slot154BonusAnimationComponent>().As<BonusAnimationComponent>().InstancePerLifetimeScope();
        }
    }
}
