/*
 * Wires up the Autofac container for machine 257 by extending the multi-engine component set: the
 * base module's registrations go in first, then this module adds game config, landing animators,
 * reel engine, response handling, features, sounds and animations. Much of it reuses Slot231
 * types, with Slot218, Slot200 and Slot142 pieces and two Slot257-specific animation components.
 * Every registration here is InstancePerLifetimeScope, so each scope gets one instance per
 * registration, and components resolved in the same scope share those objects.
 */
using Autofac;
using TelmeRia.Shared;
using TelmeRia.Shared.BootstrapperModules;
using TelmeRia.Shared.Slot.SlotCommon.Slot231.Config;
using TelmeRia.Shared.Slot.SlotEventSenders;
using TelmeRia.Slot.Actions.Lines.Animations;
using TelmeRia.Slot.Components;
using TelmeRia.Slot.Components.LandingAnimator;
using TelmeRia.Slot.EnvironmentComponents;
using TelmeRia.PririTix;
using TelmeRia.Slot.Footer;
using TelmeRia.Slot.MultiEngine;
using TelmeRia.Slot.Slot.Slot142.LandingAnimators;
using TelmeRia.Slot.Slot.Slot200;
using TelmeRia.Slot.Slot.Slot218;
using TelmeRia.Slot.Slot.Slot231;
using TelmeRia.Slot.Slot.Slot231.DataProvider;
using TelmeRia.Slot.Slot.Slot231.Features;
using TelmeRia.Slot.Slot.Slot231.ReelAnimationComponents;
using TelmeRia.Slot.Slot.Slot257;
using TelmeRia.Slot.SlotCommon;
using Slots.Common.Utils;

namespace TelmeRia.Slot.BootstrapperModules;

public class Slot257BuilderModule : MultiEngineComponentsBuilderModule
{
    protected override void Load(ContainerBuilder builder)
    {
        // Runs first so that, for any service the base also registers, the registrations below
        // come later and Autofac resolves the last one as the default.
        base.Load(builder);

        // Loads the Slot231 config shape under id 257. It is registered as the returned type, so
        // components asking for Slot231Config get this scoped instance.
        builder.Register(c => c.Resolve<ISlotConfigManager>().LoadCustomConfig<Slot231Config>(257))
            .InstancePerLifetimeScope();

        // The As clause replaces the default service, so this instance is reachable only as
        // IGraphicsSlotParams, not as Slot231SlotParams.
        builder.Register(c => PostConstructionFactory.Create(() => new Slot231SlotParams()))
                .As<IGraphicsSlotParams>()
                .InstancePerLifetimeScope();

        builder.Register(c => new LandedIconComponent(
                Slot231Constants.LandingIcons, 
                "anim", 
                new[] { "anticipation" }
            )).InstancePerLifetimeScope();

        // Exposed only as ILandingAnimator, with landing play turned off after a stop press and
        // limited to icon id 1.
        builder.Register(c => new BaseLandingAnimationComponent<Slot142ScatterLandingAnimator>(
                0.GetArray(),
                playLandingAfterStopPressed: false,
                iconsIds: new []{1})) 
            .As<ILandingAnimator>()
            .InstancePerLifetimeScope();
        
        builder.RegisterType<CompositeLandingAnimatorComponent>().InstancePerLifetimeScope();

        builder
            .RegisterType<Slot231GameStateMachineComponent>()
            .As<BaseGameLogicComponent>()
            .InstancePerLifetimeScope();

        builder
            .RegisterType<Slot231FooterComponent>()
            .As<FooterComponent>()
            .InstancePerLifetimeScope();

        builder
            .RegisterType<Slot200IconModelComponentWithoutRecreation>()
            .InstancePerLifetimeScope();
        
        builder
            .RegisterType<MultiEngineLineRendererComponent>()
            .InstancePerLifetimeScope();
        
        // TypedParameter.From(0) fills the constructor's int parameter with 0, and every other
        // parameter is still resolved from the container.
        builder
            .RegisterType<Slot218MultiEngineDefaultReelEngineComponent>()
            .WithParameter(TypedParameter.From(0))
            .InstancePerLifetimeScope();

        builder
            .RegisterType<StartSlotPopupComponent>()
            .InstancePerLifetimeScope();
        
        builder
            .RegisterType<Slot231ResponseCorrector>()
            .InstancePerLifetimeScope();
        
        // Listing both the interface and the concrete type keeps them in one registration, so
        // consumers of either type share a single instance in the scope.
        builder
            .RegisterType<Slot231ResponseProvider>()
            .As<ISlot231ResponseProvider>()
            .As<Slot231ResponseProvider>()
            .InstancePerLifetimeScope();
        
        builder
            .RegisterType<IconsNodeProviderComponent>()
            .As<IIconsNodeProvider>()
            .As<IconsNodeProviderComponent>()
            .InstancePerLifetimeScope();

        builder
            .RegisterType<Slot231RandomFeatureFactory>()
            .As<ISlot231RandomFeatureFactory>()
            .As<Slot231RandomFeatureFactory>()
            .InstancePerLifetimeScope();
        
        builder
            .RegisterType<Slot231ProgressPanelComponent>()
            .InstancePerLifetimeScope();

        builder
            .RegisterType<Slot231RespinComponent>()
            .InstancePerLifetimeScope();
        
        builder
            .RegisterType<Slot231FreeSpinsSceneSwitcherComponent>()
            .InstancePerLifetimeScope();

        builder
            .RegisterType<TotalWinAnimationComponent>()
            .InstancePerLifetimeScope();

        builder
            .RegisterType<Slot231SoundComponent>()
            .InstancePerLifetimeScope();

        builder
            .RegisterType<Slot231RandomSlotSoundsComponent>()
            .InstancePerLifetimeScope();

        builder
            .RegisterType<Slot231SpecialReelAnimatorComponent>()
            .InstancePerLifetimeScope();

        // Consumers of the base RegularSpinAnimationComponent receive the Slot257 variant, and the
        // same substitution applies to the bonus and free-spin animations below.
        builder
            .RegisterType<Slot257RegularSpinAnimationComponent>()
            .As<RegularSpinAnimationComponent>()
            .InstancePerLifetimeScope();

        builder
            .RegisterType<Slot257BonusAnimationComponent>()
            .As<BonusAnimationComponent>()
            .InstancePerLifetimeScope();

        builder
            .RegisterType<Slot231MultiEngineFreeSpinAnimationComponent>()
            .As<FreeSpinAnimationComponent>()
            .InstancePerLifetimeScope();
        
        builder.RegisterType<SlotCenteringComponentLayout>().As<SlotCenteringComponent>().InstancePerLifetimeScope();

        builder.RegisterType<Slot231BonusComponent>().InstancePerLifetimeScope();
        builder.RegisterType<Slot231PopupEventSenderComponent>().As<PopupEventSenderComponent>().InstancePerLifetimeScope();
        
        // Swaps in the respin variant for ExperienceComponent, and it cannot be resolved by its
        // own type.
        builder.RegisterType<RespinExperienceComponent>()
            .As<ExperienceComponent>()
            .InstancePerLifetimeScope();
        
    }
}
