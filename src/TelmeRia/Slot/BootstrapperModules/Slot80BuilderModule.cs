/*
 * Builds the container for a slot game with many game-specific parts: footer, action-plan builder,
 * parameters, reel engine, icon model, event sender, icon comparer, scatter game selector and
 * several feature animations. It also registers a fixed-value StaticLinesBetManager and a
 * state-machine start bonus. Registrations are per lifetime scope. The banana-peel animation
 * factory pulls the footer and parameters registered in this same method, so those two
 * registrations must stay resolvable within the scope.
 */
using Autofac;
using TelmeRia.Shared.BootstrapperModules;
using TelmeRia.Shared.Managers;
using TelmeRia.Shared.Slot.EnvironmentComponents;
using TelmeRia.Shared.Slot.SlotEventSenders;
using TelmeRia.Slot.Components;
using TelmeRia.Slot.Components.StartSlot;
using TelmeRia.Slot.EnvironmentComponents;
using TelmeRia.Slot.Footer;
using TelmeRia.Slot.Slot.Slot80;
using TelmeRia.Slot.SlotCommon;
using TelmeRia.Slot.SlotCommon.GameStateMachine;
using Monosyne;

namespace TelmeRia.Slot.BootstrapperModules
{
    public class Slot80BuilderModule : CommonGameStateMachineBuilderModule
    {
        protected override void Load(ContainerBuilder builder)
        {
            // Base registrations run first so the entries below take precedence for the same
            // services.
            base.Load(builder);

            builder.RegisterType<Slot80FooterComponent>().As<FooterComponent>().InstancePerLifetimeScope();
            builder.RegisterType<BaseActionPlanBuilderComponent<Slot80ActionPlanBuilder>>().InstancePerLifetimeScope();
            // TypedParameter.From(10) supplies the constructor's int argument by type, and any
            // other constructor arguments are still resolved from the container. AsSelf and
            // As<GameFeatureManager> share one instance per scope.
            builder.RegisterType<StaticLinesBetManager>().AsSelf().WithParameter(TypedParameter.From(10)).As<GameFeatureManager>().InstancePerLifetimeScope();
            builder.RegisterType<Slot80SlotParams>().As<IGraphicsSlotParams>().InstancePerLifetimeScope();
            // The generic reel engine component is closed over Slot80ReelsEngine and exposed as
            // ReelEngineComponentBase.
            builder.RegisterType<ReelEngineComponent<Slot80ReelsEngine>>().As<ReelEngineComponentBase>()
                .InstancePerLifetimeScope();
            builder.RegisterType<Slot80IconModelComponent>().As<DefaultIconModelComponent>().InstancePerLifetimeScope();
            builder.RegisterType<Slot80FooterEventSenderComponent>().As<FooterEventSenderComponent>().InstancePerLifetimeScope();
            builder.Register(c => new StartSlotAnimationV3Component("sound")).InstancePerLifetimeScope();
            builder.RegisterType<Slot80IconComparerComponent>().InstancePerLifetimeScope();
            builder.RegisterType<Slot80ScatterGameSelectorComponent>().InstancePerLifetimeScope();
            // The factory resolves FooterComponent and IGraphicsSlotParams from the current scope,
            // which yields the Slot80FooterComponent and Slot80SlotParams instances registered
            // above. Both Resolve calls for the parameters return the same per-scope object, and
            // ReelCount and WildIcons are passed in at construction.
            builder.Register(c => new Slot80BananaPeelSpinsAnimationComponent(c.Resolve<FooterComponent>(), c.Resolve<IGraphicsSlotParams>().ReelCount, c.Resolve<IGraphicsSlotParams>().WildIcons)).InstancePerLifetimeScope();
            builder.RegisterType<Slot80FeaturesComponent>().InstancePerLifetimeScope();
            builder.RegisterType<Slot80SillyMonkeySpinsAnimationComponent>().InstancePerLifetimeScope();
            builder.RegisterType<Slot80FreeSpinsBgSoundComponent>().InstancePerLifetimeScope();
            builder.RegisterType<Slot80SurpriseCorillaWildsAnimationComponent>().InstancePerLifetimeScope();
            builder.RegisterType<Slot80MonkeyMultipliersAnimationComponent>().InstancePerLifetimeScope();
            builder.RegisterType<RandomMultiplierPromoComponent>().InstancePerLifetimeScope();
            builder.RegisterType<SlotCenteringComponentLayout>().As<SlotCenteringComponent>().InstancePerLifetimeScope();
            // Consumers asking for StartBonusComponent get the state-machine variant.
            builder.RegisterType<StateMachineStartBonusComponent>().As<StartBonusComponent>().InstancePerLifetimeScope();
        }
    }
}
