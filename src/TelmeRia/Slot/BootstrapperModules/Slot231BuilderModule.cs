/*
 * Configures machine 231 on the multi-engine component set. It loads the custom config, sets the
 * graphics params and landed-icon data, and installs two landing animators plus a composite
 * landing animator component. It then registers the state machine, response correction and
 * provision, the random-feature factory, respin, progress panel, scene switcher, sound and
 * animation components. In this module MachineId is read only by the config load, so a subclass
 * can point the config at another id while reusing every other registration. All registrations
 * come after base.Load and so override base defaults for the same services.
 */
using Autofac;

using ZALVETIA.Common.UI.Notifications;
using TelmeRia.Core.Factory;
using TelmeRia.Core.Icons;
using TelmeRia.Shared;
using TelmeRia.Shared.BootstrapperModules;
using TelmeRia.Shared.Slot;
using TelmeRia.Shared.Slot.EnvironmentComponents;
using TelmeRia.Shared.Slot.MultiEngine;
using TelmeRia.Shared.Slot.ScatterGame;
using TelmeRia.Shared.Slot.SlotCommon.Slot231.AlwaysLanded;
using TelmeRia.Shared.Slot.SlotCommon.Slot231.Config;
using TelmeRia.Shared.Slot.SlotEventSenders;

using ContentSystem;
using ContentSystem.Scenes;

using MinigameEngine;
using MinigameEngine.MultiEngine;
using MinigameEngine.MultiEngine.Builders;

using ReelsEngine;
using ReelsEngine.MultiEngine;
using ReelsEngine.MultiEngine.MultiVariant;
using ReelsEngine.MultiEngine.MultiVariant.TransitionStates;
using Slots.Common.API;
using Slots.Common.Core.IconsAnimation.Core;
using Slots.Common.Core.IconsAnimation.Parameters;
using Slots.Common.Core.IconsLogic;
using Slots.Common.Core.IconsLogic.Masters;
using Slots.Common.Core.Legacy.Model;
using Slots.Common.Core.MachineDefinition.Model;
using Slots.Common.Core.SlotDefinition;
using Newtonsoft.Json.Linq;
using TelmeRia.Core.ReelNetAPI;
using Slots.Common.MultiEngine;
using Slots.Common.MultiEngine.Configuration;
using Slots.Common.MultiEngine.MasterProcessing.IconLogic.SymbolsProcessing;
using Slots.Common.Repositories;
using Slots.Common.Resolution;
using Slots.Common.Utils;
using TypeExtensions = Slots.Common.Utils.TypeExtensions;
using Slots.Common.Variables;
using TelmeRia.Slot;
using TelmeRia.Shared.Slot.MultiEngine.StateMachine;
using TelmeRia.Slot.Components;
using TelmeRia.Slot.Components.LandingAnimator;
using TelmeRia.Slot.EnvironmentComponents;
using TelmeRia.Slot.Footer;
using TelmeRia.Slot.MultiEngine;
using TelmeRia.Slot.MultiEngine.StateMachine;
using TelmeRia.Slot.Slot.Slot100;
using TelmeRia.Slot.Slot.Slot140;
using TelmeRia.Slot.Slot.Slot200;
using TelmeRia.Slot.Slot.Slot218;
using TelmeRia.Slot.Slot.Slot79;
using TelmeRia.Slot.SlotCommon.Slot231;
using TelmeRia.Slot.SlotCommon.Slot231.StateMachines;
using TelmeRia.PririTix;
using TelmeRia.Slot.Slot.Slot184;
using TelmeRia.Slot.Slot.Slot189;
using TelmeRia.Slot.Slot.Slot142;
using TelmeRia.Slot.Slot.Slot142.LandingAnimators;
using TelmeRia.Slot.Slot.Slot231;
using TelmeRia.Slot.Slot.Slot231.DataProvider;
using TelmeRia.Slot.Slot.Slot231.Features;
using TelmeRia.Slot.Slot.Slot231.Features.Respin;
using TelmeRia.Slot.Slot.Slot231.ReelAnimationComponents;
using TelmeRia.Slot.Actions.Lines.Animations;
using TelmeRia.Slot.SlotCommon;

namespace TelmeRia.Slot.BootstrapperModules
{
    public class Slot231BuilderModule : MultiEngineComponentsBuilderModule
    {
        /// <summary>
        /// Virtual so derived modules can load a different Slot231Config id; nothing else in Load
        /// depends on it.
        /// </summary>
        protected virtual int MachineId { get { return 231; } }



        protected override void Load(ContainerBuilder builder)
        {
            base.Load(builder);

            // The lambda runs when Slot231Config is first resolved in a scope, so a derived
            // module's MachineId override is the value passed to LoadCustomConfig.
            builder.Register(c => c.Resolve<ISlotConfigManager>().LoadCustomConfig<Slot231Config>(MachineId)).InstancePerLifetimeScope();

            builder.Register(c =>
                    PostConstructionFactory.Create(() => new Slot231SlotParams()))
                .As<IGraphicsSlotParams>().InstancePerLifetimeScope();

            // Landing icon ids come from Slot231Constants.LandingIcons rather than an inline list.
            builder.Register(c => new LandedIconComponent(Slot231Constants.LandingIcons, "anim", "anticipation")).InstancePerLifetimeScope();
            
            // Two ILandingAnimator registrations follow: resolving a single ILandingAnimator
            // yields the later parametric one, while IEnumerable<ILandingAnimator> yields both in
            // registration order.
            builder.Register(
                    c => new BaseLandingAnimationComponent<Slot142ScatterLandingAnimator>(
                        TypeExtensions.GetArray(0), playLandingAfterStopPressed: false, new[] {1}))
                .As<ILandingAnimator>().InstancePerLifetimeScope();;
            
            builder.Register(
                c => new ParametricLandingAnimationComponent<ParametricLandingAnimator>(
                    TypeExtensions.GetArray(0), false, 2, new[] {1, 0, 0, 0, 1},
                    new []{20}))
                .As<ILandingAnimator>().InstancePerLifetimeScope();;
            
            // Registered by its own type, not as ILandingAnimator, so it is not part of the
            // landing animator collection.
            builder.RegisterType<CompositeLandingAnimatorComponent>().InstancePerLifetimeScope();

            builder.RegisterType<Slot231GameStateMachineComponent>().As<BaseGameLogicComponent>().InstancePerLifetimeScope();

            builder.RegisterType<Slot231FooterComponent>().As<FooterComponent>().InstancePerLifetimeScope();

            builder.RegisterType<Slot200IconModelComponentWithoutRecreation>().InstancePerLifetimeScope();

            builder.RegisterType<MultiEngineLineRendererComponent>().InstancePerLifetimeScope();

            // TypedParameter.From<int>(0) supplies 0 to the constructor's int parameter, matched
            // by type rather than by name.
            builder.RegisterType<Slot218MultiEngineDefaultReelEngineComponent>()
                .WithParameter(TypedParameter.From<int>(0))
                .InstancePerLifetimeScope();

            builder.RegisterType<StartSlotPopupComponent>().InstancePerLifetimeScope();

            builder.RegisterType<Slot231ResponseCorrector>().InstancePerLifetimeScope();
            // Exposed as both the interface and the concrete class in one registration, so within
            // a scope both resolve to the same provider; the icons node provider and the random
            // feature factory below follow the same pattern.
            builder.RegisterType<Slot231ResponseProvider>().As<ISlot231ResponseProvider>().As<Slot231ResponseProvider>().InstancePerLifetimeScope();

            builder.RegisterType<IconsNodeProviderComponent>().As<IIconsNodeProvider>().As<IconsNodeProviderComponent>().InstancePerLifetimeScope();
            builder.RegisterType<Slot231RandomFeatureFactory>().As<ISlot231RandomFeatureFactory>().As<Slot231RandomFeatureFactory>().InstancePerLifetimeScope();

            builder.RegisterType<Slot231ProgressPanelComponent>().InstancePerLifetimeScope();
            builder.RegisterType<Slot231RespinComponent>().InstancePerLifetimeScope();
            builder.RegisterType<Slot231FreeSpinsSceneSwitcherComponent>().InstancePerLifetimeScope();

            builder.RegisterType<TotalWinAnimationComponent>().InstancePerLifetimeScope();
            
            builder.RegisterType<Slot231SoundComponent>().InstancePerLifetimeScope();
            builder.RegisterType<Slot231RandomSlotSoundsComponent>().InstancePerLifetimeScope();
            
            builder.RegisterType<Slot231SpecialReelAnimatorComponent>().InstancePerLifetimeScope();

            // These replace the shared animation base types with this machine's variants; for free
            // spins the multi-engine variant is used.
            builder.RegisterType<Slot231RegularSpinAnimationComponent>().As<RegularSpinAnimationComponent>().InstancePerLifetimeScope();
            builder.RegisterType<Slot231BonusAnimationComponent>().As<BonusAnimationComponent>().InstancePerLifetimeScope();
            builder.RegisterType<Slot231MultiEngineFreeSpinAnimationComponent>().As<FreeSpinAnimationComponent>().InstancePerLifetimeScope();
            
            builder.RegisterType<SlotCenteringComponentLayout>().As<SlotCenteringComponent>().InstancePerLifetimeScope();
            builder.RegisterType<Slot231BonusComponent>().InstancePerLifetimeScope();
            builder.RegisterType<Slot231PopupEventSenderComponent>().As<PopupEventSenderComponent>().InstancePerLifetimeScope();
            builder.RegisterType<Slot231FooterEventSenderComponent>().As<FooterEventSenderComponent>().InstancePerLifetimeScope();
            // Consumers of the ExperienceComponent base type receive RespinExperienceComponent.
            builder.RegisterType<RespinExperienceComponent>().As<ExperienceComponent>().InstancePerLifetimeScope();
        }

    }
}
