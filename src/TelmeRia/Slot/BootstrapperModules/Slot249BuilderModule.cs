/*
 * Registers the Autofac components for slot 249 after the multi-engine base set. These cover slot
 * params, a custom config, reel engines, footer, spin animations, three landing animators,
 * free-spin panels, in-game bonus parts, a feature-bet state machine and a bet manager. The
 * config, loaded with the fixed id 249, is the shared source of landing data. It is exposed as
 * ILandingIconsConfig, and the landed-icon component and each landing animator read their icon ids
 * from its LandingIcons map. Every component registration is InstancePerLifetimeScope, so those
 * lambdas read one config object per scope.
 */
using System.Linq;

using Autofac;

using TelmeRia.Core.Conditions;
using TelmeRia.Shared;
using TelmeRia.Shared.BootstrapperModules;
using TelmeRia.Shared.Managers;
using TelmeRia.Shared.Slot.EnvironmentComponents;
using TelmeRia.Shared.Slot.MultiEngine;
using TelmeRia.Shared.Slot.SlotCommon.GameStateMachine;
using TelmeRia.Shared.Slot.SlotEventSenders;
using TelmeRia.Shared.Slot.SoundsComponents;
using TelmeRia.Slot.Components;
using TelmeRia.Slot.Components.FeatureBet;
using TelmeRia.Slot.Components.InGameBonus;
using TelmeRia.Slot.Components.LandingAnimator;
using TelmeRia.Slot.EnvironmentComponents;
using TelmeRia.PririTix;
using TelmeRia.Slot.Footer;
using TelmeRia.Slot.MultiEngine;
using TelmeRia.Slot.Slot.Slot125.Animations;
using TelmeRia.Slot.Slot.Slot203;
using TelmeRia.Slot.Slot.Slot221;
using TelmeRia.Slot.Slot.Slot221.FeatureBet;
using TelmeRia.Slot.Slot.Slot249;
using TelmeRia.Slot.Slot.Slot249.Bonus;
using TelmeRia.Slot.Slot.Slot249.FeatureBet;
using TelmeRia.Slot.SlotCommon;

using Slots.Common.Utils;
using TypeExtensions = Slots.Common.Utils.TypeExtensions;

namespace TelmeRia.Slot.BootstrapperModules
{
    /// <summary>
    /// Provides dependencies for slot 249.
    /// </summary>
    public class Slot249BuilderModule : MultiEngineComponentsBuilderModule
    {
        protected override void Load(ContainerBuilder builder)
        {
            // Base registrations go first, so the services registered again below become the
            // defaults for single resolves.
            base.Load(builder);

            builder.Register(c => PostConstructionFactory.Create(() => new Slot249SlotParams()))
                .As<IGraphicsSlotParams>()
                .InstancePerLifetimeScope();

            // One registration under both its own type and ILandingIconsConfig, so both resolve to
            // the same config per scope. The id is a literal here rather than an overridable
            // property.
            builder.Register(c => c.Resolve<ISlotConfigManager>().LoadCustomConfig<Slot249CustomConfig>(249))
                .AsSelf()
                .As<ILandingIconsConfig>()
                .InstancePerLifetimeScope();

            // MultiEngineDefaultReelEngineComponent is available as itself.
            // ReelEngineComponentBase instead resolves to the MultiEngineReelEngineComponent built
            // with true below.
            builder.RegisterType<MultiEngineDefaultReelEngineComponent>()
                .InstancePerLifetimeScope();

            builder.Register(c => new MultiEngineReelEngineComponent(true))
                .As<ReelEngineComponentBase>()
                .InstancePerLifetimeScope();


            builder.RegisterType<Slot249FooterWithTotalWinComponent>()
                .As<FooterComponent>()
                .InstancePerLifetimeScope();

            builder.RegisterType<SlotCenteringComponentLayout>()
                .As<SlotCenteringComponent>()
                .InstancePerLifetimeScope();

            builder.RegisterType<Slot125RegularSpinAnimationComponent>()
                .As<Actions.Lines.Animations.RegularSpinAnimationComponent>()
                .InstancePerLifetimeScope();

            builder.RegisterType<Slot249ScatterAnimationComponent>()
                .As<Actions.Lines.Animations.ScatterAnimationComponent>()
                .InstancePerLifetimeScope();

            builder.RegisterType<Slot125FreeSpinsAnimationComponent>()
                .As<Actions.Lines.Animations.FreeSpinAnimationComponent>()
                .InstancePerLifetimeScope();

            builder.RegisterType<Slot125BonusAnimationComponent>()
                .As<Actions.Lines.Animations.BonusAnimationComponent>()
                .InstancePerLifetimeScope();

            builder.RegisterType<Slot203JackpotTooltipComponent>()
                .InstancePerLifetimeScope();

            builder.RegisterType<CompositeLandingAnimatorComponent>()
                .InstancePerLifetimeScope();

            // Flattens every icon list in LandingIcons and drops repeats. For example,
            // {Infinity:[3,5], CoolWars:[5,7]} becomes [3,5,7], so an icon listed under several
            // types appears once.
            builder.Register(c => new LandedIconComponent(
                    c.Resolve<ILandingIconsConfig>()
                     .LandingIcons.SelectMany(kvp => kvp.Value)
                     .Distinct()
                     .ToList(),
                    "anim",
                    new[] { "anticipation" }))
                .InstancePerLifetimeScope();

            // Reads only the Infinity entry of LandingIcons and copies it with ToArray into the
            // array the constructor takes.
            builder.Register(c => new BaseSingleLandingAnimationComponent<ConditionalLandingAnimator>(
                        false,
                        c.Resolve<ILandingIconsConfig>().LandingIcons[LandingIconType.Infinity].ToArray()))
                .As<ILandingAnimator>()
                .InstancePerLifetimeScope();

            // Three registrations share ILandingAnimator. A single resolve returns the last one
            // (Instructor), while IEnumerable<ILandingAnimator> returns all three in order. This
            // one uses the CoolWars icons with the count 2 and the array {0,1,1,1,0}.
            builder.Register(
                    c => new ParametricLandingAnimationComponent<ParametricLandingAnimator>(
                        TypeExtensions.GetArray<int>(0),
                        false,
                        2,
                        new[] { 0, 1, 1, 1, 0 },
                        c.Resolve<ILandingIconsConfig>().LandingIcons[LandingIconType.CoolWars].ToArray()))
                .As<ILandingAnimator>()
                .InstancePerLifetimeScope();

            // Same shape as the CoolWars registration, but with the count 1, the array {0,0,0,0,1}
            // and the Instructor icons.
            builder.Register(
                    c => new ParametricLandingAnimationComponent<ParametricLandingAnimator>(
                        TypeExtensions.GetArray<int>(0),
                        false,
                        1,
                        new[] { 0, 0, 0, 0, 1 },
                        c.Resolve<ILandingIconsConfig>().LandingIcons[LandingIconType.Instructor].ToArray()))
                .As<ILandingAnimator>()
                .InstancePerLifetimeScope();

            builder.RegisterType<Slot249FreeSpinsAccumulatorPanelComponent>()
                .InstancePerLifetimeScope();

            builder.RegisterType<Slot249FreeSpinPanelAnimationController>()
                .InstancePerLifetimeScope();

            builder.RegisterType<Slot249MultiplierIconAnimationComponent>()
                .InstancePerLifetimeScope();

            builder.RegisterType<Slot249StartBonusComponent>()
                .As<StartBonusComponent>()
                .InstancePerLifetimeScope();

            // The factory is exposed under the generic interface closed over object and
            // Slot249BonusItemResult as well as its own type, so both share one instance.
            builder.RegisterType<Slot249InGameProcessorFactory>()
                .As<IInGameProcessorFactory<object, Slot249BonusItemResult>>()
                .AsSelf()
                .InstancePerLifetimeScope();

            // Closed over Slot249BonusItemResult, the same result type the processor factory above
            // produces.
            builder.RegisterType<Slot249InGameBonusController>()
                    .As<InGameBonusControllerBase<Slot249BonusItemResult>>()
                .InstancePerLifetimeScope();

            builder.RegisterType<Slot249PopupEventSenderComponent>()
                    .As<PopupEventSenderComponent>()
                    .InstancePerLifetimeScope();

            builder.RegisterType<Slot249FeatureBetComponent>()
                .InstancePerLifetimeScope();

            // Becomes the BaseGameLogicComponent for single resolves, replacing any base
            // registration of that service.
            builder.RegisterType<MultiEngineFeatureBetGameStateMachineComponent>()
                .As<TelmeRia.Slot.EnvironmentComponents.BaseGameLogicComponent>()
                .InstancePerLifetimeScope();

            builder.RegisterType<Slot221ConditionRegistrar>()
                .As<IConditionRegistrar>()
                .InstancePerLifetimeScope();

            // The four strings fill constructor positions 0 to 3 in array order, since Select
            // pairs each with its index.
            builder.RegisterType<Slot249CustomBackgroundComponent>()
                .WithParameters(
                    new[] { "sceneStates", "default", "fs_", "" }
                        .Select((i, index) => new PositionalParameter(index, i)))
                .InstancePerLifetimeScope();

            builder.RegisterType<ConditionalWelcomeSoundComponent>()
                .InstancePerLifetimeScope();

            builder.RegisterType<ConditionalRandomSlotSoundComponent>()
                .As<RandomSlotSoundsComponent>()
                .InstancePerLifetimeScope();

            // One bet manager instance per scope serves FeatureBetFeatureManager,
            // GameFeatureManager and its own type.
            builder.RegisterType<Slot221BetManager>()
                .As<FeatureBetFeatureManager>()
                .As<GameFeatureManager>()
                .AsSelf()
                .InstancePerLifetimeScope();
        }
    }
}
