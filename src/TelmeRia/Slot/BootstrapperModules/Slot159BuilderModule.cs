/*
 * Wires the Slot159 game into an Autofac container by running the base state-machine module's
 * registrations and then adding or replacing services with Slot159 versions. Most registrations
 * map a Slot159 subtype onto a shared base type or interface, so code asking for the shared type
 * receives the Slot159 implementation. Every registration is per lifetime scope, so consumers in
 * one scope share a single instance of each component.
 */
using System.Linq;
using Autofac;
using TelmeRia.Shared.BootstrapperModules;
using TelmeRia.Shared.Managers;
using TelmeRia.Shared.Slot.EnvironmentComponents;
using TelmeRia.Shared.Slot.SlotEventSenders;
using TelmeRia.Slot.Actions.Lines.Animations;
using TelmeRia.Slot.Components;
using TelmeRia.Slot.Components.LandingAnimator;
using TelmeRia.Slot.EnvironmentComponents;
using TelmeRia.Slot.ExtraWinsComponents;
using TelmeRia.Slot.Footer;
using TelmeRia.Slot.SlotCommon;
using TelmeRia.Slot.SlotCommon.Slot159;
using TelmeRia.Slot.Slot.Slot159;
using TelmeRia.Slot.Slot.Slot159.Animation;
using TelmeRia.Slot.Slot.Slot159.BigMegaWin;
using TelmeRia.Slot.Slot.Slot159.ChangeBet;
using TelmeRia.Slot.Slot.Slot159.Collect;
using TelmeRia.Slot.Slot.Slot159.Popups;
using TelmeRia.Slot.Slot.Slot159.TouchArea;
using TelmeRia.Slot.Slot.Slot159.Towers;
using Monosyne;
using Slots.Common.Utils;
using TypeExtensions = Slots.Common.Utils.TypeExtensions;

namespace TelmeRia.Slot.BootstrapperModules
{
    public class Slot159BuilderModule: DynamicGameStateMachineBuilderModule
    {
        protected override void Load(ContainerBuilder builder)
        {
            // Runs first because Autofac lets the last registration of a service win by default,
            // so the Slot159 mappings below replace any the base module made for the same types.
            base.Load(builder);
            // Built by a lambda so the constructor gets these fixed vectors directly instead of
            // resolving them from the container.
            builder.Register(c => new ScaleComponent(new Vector2D(-41f, -1.0f), new Vector2D(1.1f, 1.1f))).InstancePerLifetimeScope();

            // One registration exposes both the concrete type and GameFeatureManager, so either
            // request returns the same instance within a scope.
            builder.RegisterType<Slot159BetManager>().AsSelf().As<GameFeatureManager>().InstancePerLifetimeScope();
            builder.Register(c => new LandedIconComponent(Slot159Constants.LandedIcons, "anim", "anticipation")).InstancePerLifetimeScope();

            builder.RegisterType<Slot159SlotParams>().As<IGraphicsSlotParams>().InstancePerLifetimeScope();
            builder.RegisterType<Slot159FooterComponent>().As<FooterComponent>().InstancePerLifetimeScope();
            builder.RegisterType<Slot159FooterSoundComponent>().As<FooterSoundComponent>().InstancePerLifetimeScope();
            builder.RegisterType<Slot159GameStateMachineComponent>().As<BaseGameLogicComponent>().InstancePerLifetimeScope();
            builder.RegisterType<SymbolIconModelComponent>().As<DefaultIconModelComponent>().InstancePerLifetimeScope();
            builder.RegisterType<Slot159ChangeBetConfirmationComponent>().As<SpinGameLogicComponentListener>().InstancePerLifetimeScope();

            builder.RegisterType<Slot159AnticipatorActivatorComponent>().As<AnticipatorsActivatorComponent>().InstancePerLifetimeScope();

            builder.RegisterType<Slot159RegularSpinAnimationComponent>().As<RegularSpinAnimationComponent>().InstancePerLifetimeScope();
            builder.RegisterType<Slot159StartSlotPopupComponent>().As<StartSlotPopupComponent>().InstancePerLifetimeScope();
            builder.RegisterType<Slot159ReelsTouchAreaComponent>().As<ReelsTouchAreaComponent>().InstancePerLifetimeScope();
            builder.RegisterType<Slot159FooterEventSenderComponent>().As<FooterEventSenderComponent>().InstancePerLifetimeScope();
            // As with the bet manager, AsSelf plus the interface means both lookups share one
            // locker instance.
            builder.RegisterType<Slot159JackpotLocker>().AsSelf().As<IBigMegaWinLocker>().InstancePerLifetimeScope();

            builder.RegisterType<SlotCenteringComponentLayout>().As<SlotCenteringComponent>().InstancePerLifetimeScope();

            // The TypedParameter feeds true to any bool constructor parameter, and the remaining
            // parameters are still resolved from the container.
            builder.RegisterType<ReelEngineComponent>().WithParameter(new TypedParameter(typeof(bool), true)).As<ReelEngineComponentBase>().InstancePerLifetimeScope();

            // These three are registered only under their own types, so they can be resolved only
            // by the concrete class.
            builder.RegisterType<Slot159CollectComponent>().InstancePerLifetimeScope();
            builder.RegisterType<Slot159TowersComponent>().InstancePerLifetimeScope();
            builder.RegisterType<CompositeLandingAnimatorComponent>().InstancePerLifetimeScope();
            // Registered as ILandingAnimator, so resolving IEnumerable<ILandingAnimator> yields it
            // alongside any other animators; ToArray copies the landed icon collection into the
            // array the constructor takes.
            builder.Register(c => new ParametricSingleLandingAnimationComponent<Slot159LandingAnimator>(true, 1, TypeExtensions.GetArray(1),
                Slot159Constants.LandedIcons.ToArray())).As<ILandingAnimator>().InstancePerLifetimeScope();
        }
    }
}
