/*
 * Registers a slot game's services in an Autofac container on top of those from the base module,
 * with one instance per lifetime scope throughout. Several registrations expose a concrete
 * component under a base type or interface. Because they run after base.Load, Autofac's
 * last-registration-wins rule makes them the ones resolved singly. Three landing animators share
 * ILandingAnimator, so a single resolve gets the last one while an enumerable resolve gets all
 * three. The random-feature chain pairs feature components with RandomFeatureIconMapping instances
 * that may gain trigger icon transitions on activation; RandomFeatureConfig gathers every mapping,
 * and the detector reads them back from that config.
 */
using System.Collections.Generic;
using System.Linq;
using Autofac;
using ZALVETIA.Common.UI.Animations;
using TelmeRia.Shared.BootstrapperModules;
using TelmeRia.Slot.Actions.Lines.Animations;
using TelmeRia.Slot.Components;
using TelmeRia.Slot.Components.CommonInterfaces;
using TelmeRia.Slot.Components.LandingAnimator;
using TelmeRia.Slot.Components.RandomFeature;
using TelmeRia.Slot.Components.RandomFeature.Holder;
using TelmeRia.Slot.EnvironmentComponents;
using TelmeRia.Slot.Slot.Slot129.NonAnticipator;
using TelmeRia.Slot.Slot.Slot134.SubstituteWild;
using TelmeRia.Slot.Slot.Slot137;
using TelmeRia.Slot.Slot.Slot144;
using TelmeRia.Slot.Slot.Slot164;
using TelmeRia.Slot.Slot.Slot180;
using TelmeRia.Slot.Slot.Slot180.Animations;
using TelmeRia.Slot.Slot.Slot180.ProgressPanel;
using TelmeRia.Slot.Slot.Slot180.RandomFeatures;
using TelmeRia.Slot.Slot.Slot181;
using TelmeRia.Slot.SlotCommon;
using TelmeRia.Shared.Slot.EnvironmentComponents;
using TelmeRia.Shared.Slot.SlotEventSenders;
using TelmeRia.Slot.Footer;
using TelmeRia.Slot.RespinsSlot;
using Slots.Common.API.Model.Machine;
using Slots.Common.Utils;
using ReelsEngine;
    
namespace TelmeRia.Slot.BootstrapperModules
{
    public class Slot180BuilderModule : DynamicGameStateMachineBuilderModule
    {
        /// <summary>
        /// nameof yields each field's own name, so the keys are the strings RandomFeatureKey,
        /// ProgressiveFeatureKey and FinishProgressiveFeatureKey. They tell apart the three
        /// RandomFeatureAdapterComponent registrations below, which share one type.
        /// </summary>
        private readonly string RandomFeatureKey =  nameof(RandomFeatureKey);
        private readonly string ProgressiveFeatureKey =  nameof(ProgressiveFeatureKey);
        private readonly string FinishProgressiveFeatureKey = nameof(FinishProgressiveFeatureKey);
        protected override void Load(ContainerBuilder builder)
        {
            // Runs before every registration below, so where the base module registers the same
            // service, single resolution returns the one from this module.
            base.Load(builder);

            builder.RegisterType<Slot180SlotParams>().As<IGraphicsSlotParams>().InstancePerLifetimeScope();
            builder.RegisterType<CompositeLandingAnimatorComponent>().InstancePerLifetimeScope();
            builder.RegisterType<Slot180TooltipComponent>().InstancePerLifetimeScope();
            builder.RegisterType<Slot180ProgressPanelComponent>().InstancePerLifetimeScope();
            builder.RegisterType<AdditionalFreeSpinsBgComponent>().InstancePerLifetimeScope();
            builder.RegisterType<Slot180ProgressPanelView>().InstancePerLifetimeScope();
            builder.RegisterType<Slot180ProgressPanel>().InstancePerLifetimeScope();
            builder.RegisterType<Slot164WelcomeSoundComponent>().InstancePerLifetimeScope();
            // TypedParameter fills the constructor's int parameter with WheelStartState.Lose cast
            // to int; the remaining parameters are autowired from the container.
            builder.RegisterType<Slot180ProgressBonus>().WithParameter(TypedParameter.From((int) WheelStartState.Lose)).InstancePerLifetimeScope();
            builder.Register(c => new Slot180ProgressivePanelStateDetector(1, 3, 5)).InstancePerLifetimeScope();
            builder.Register(c => new Slot144WildIconAnimationComponent((int) ExpandingWildIcons.ExpandingWild1, (int) ExpandingWildIcons.ExpandingWild2, (int) SymbolIcons.Wild, 2100)).InstancePerLifetimeScope();
            builder.RegisterType<SymbolIconModelComponent>().As<DefaultIconModelComponent>().InstancePerLifetimeScope();
            builder.RegisterType<RespinFooterEventSenderComponent>().As<FooterEventSenderComponent>().InstancePerLifetimeScope();
            builder.RegisterType<FooterWithTotalWinComponent>().As<FooterComponent>().InstancePerLifetimeScope();
            builder.RegisterType<RespinStateMachineComponent>().As<BaseGameLogicComponent>().InstancePerLifetimeScope();
            builder.RegisterType<RespinExperienceComponent>().As<ExperienceComponent>().InstancePerLifetimeScope();
            builder.RegisterType<ProgressiveStartBonusComponent>().As<StartBonusComponent>().InstancePerLifetimeScope();
            builder.Register(c => new ReelEngineComponent(true)).As<ReelEngineComponentBase>().InstancePerLifetimeScope();
            builder.RegisterType<SlotCenteringComponentLayout>().As<SlotCenteringComponent>().InstancePerLifetimeScope();
            builder.RegisterType<Slot180FreeSpinAnimationComponent>().As<FreeSpinAnimationComponent>().InstancePerLifetimeScope();
            builder.RegisterType<NonAnticipatorScatterAnimationComponent>().As<ScatterAnimationComponent>().InstancePerLifetimeScope();
            builder.RegisterType<NonAnticipatorBonusAnimationComponent>().As<BonusAnimationComponent>().InstancePerLifetimeScope();
            builder.RegisterType<Slot180RegularSpinAnimationComponent>().As<RegularSpinAnimationComponent>().InstancePerLifetimeScope();
            // This and the next two registrations all expose ILandingAnimator. A consumer of
            // IEnumerable<ILandingAnimator> receives all three, while a single resolve returns the
            // parametric one registered last.
            builder.Register(c =>
                new BaseSingleLandingAnimationComponent<BaseLandingAnimator>(playLandingAfterStopPressed: false, iconsIds: Slot180Constants.RandomFeatureLandingIcons.ToArray())
            ).As<ILandingAnimator>().InstancePerLifetimeScope();
            builder.Register(c =>
                new BaseSingleLandingAnimationComponent<Slot180WildLandingAnimator>(playLandingAfterStopPressed: false, iconsIds: (int)ExpandingWildIcons.ExpandingWild1)
            ).As<ILandingAnimator>().InstancePerLifetimeScope();
            // The maxIconOnReel array holds 0, 1, 1, 1, 0, which sums to 3, the same as
            // minIconsToWin. Scatter icon ids come from IGraphicsSlotParams, which among this
            // module's registrations is Slot180SlotParams.
            builder.Register(c =>
                new ParametricSingleLandingAnimationComponent<ParametricLandingAnimator>(
                    playLandingAfterStopPressed: false,
                    minIconsToWin: 3,
                    maxIconOnReel: new[] {
                        0, 1, 1, 1, 0
                    },
                    iconsIds: c.Resolve<IGraphicsSlotParams>().ScatterIcons.Select(i => i.IconIndex).ToArray()
                )
            ).As<ILandingAnimator>().InstancePerLifetimeScope();
            // Uses the values of RandomMultiplierIconIds as its icon list, with the same animation
            // names as the component below.
            builder.Register(c => new Slot180LandedIconComponent(
                Slot180Constants.RandomMultiplierIconIds.Values.ToList(),
                "anim",
                new[] { "anticipation" })
            ).InstancePerLifetimeScope();
            // The icon list is LandedIcons followed by the scatter icon indices, so a scatter id
            // that is also in LandedIcons appears twice.
            builder.Register(c => new LandedIconComponent(
                Slot180Constants.LandedIcons.Concat(c.Resolve<IGraphicsSlotParams>().ScatterIcons.Select(i => i.IconIndex)).ToList(),
                "anim",
                new[] { "anticipation" })
            ).InstancePerLifetimeScope();
            // All three sound names are the same, so the three modes share one sound name.
            builder.Register(c => new Slot137SoundComponent(
                freeSpinSoundName: "free_spins_bg",
                autoSpinSoundName: "free_spins_bg",
                respinSoundName: "free_spins_bg"
            )).InstancePerLifetimeScope();

            builder.RegisterType<Slot180RespinComponent>().InstancePerLifetimeScope();
            // Resolving Slot180RespinComponent here gives the current scope's instance, so the
            // mapping and any other consumer wrap the same object. On activation, the FreeSpins
            // icon is mapped to the Respin random slot.
            builder.Register(c => new RandomFeatureIconMapping<IRandomFeatureItem>(c.Resolve<Slot180RespinComponent>())).OnActivated(c => c.Instance.AddTriggerIconTransition((int)SymbolIcons.FreeSpins, (int)RandomSlots.Respin)).InstancePerLifetimeScope();
            builder.RegisterType<Slot180IconsFinder>().As<IIconsFinder>().InstancePerLifetimeScope();
            builder.RegisterType<Slot180SubstituteHolder>().As<ISubstituteIconsHolder>().InstancePerLifetimeScope();
            builder.RegisterType<Slot180SubstituteWildComponent>().WithParameter(TypedParameter.From((int)RandomSlots.SubstituteWild)).InstancePerLifetimeScope();
            // Adds one trigger transition per RandomMultiplierIconIds entry, from its key to its
            // value; an empty dictionary leaves this mapping with none.
            builder.Register(c => new RandomFeatureIconMapping<IRandomFeatureItem>(c.Resolve<Slot180SubstituteWildComponent>())).OnActivated(c => { Slot180Constants.RandomMultiplierIconIds.ForEach(i => c.Instance.AddTriggerIconTransition(i.Key, i.Value)); }).InstancePerLifetimeScope();
            builder.RegisterType<Slot180CashPayPopupComponent>().InstancePerLifetimeScope();
            // Every icon in CashpayIconIds triggers the same Cashpay slot.
            builder.Register(c => new RandomFeatureIconMapping<IRandomFeatureItem>(c.Resolve<Slot180CashPayPopupComponent>())).OnActivated(c => { Slot180Constants.CashpayIconIds.ForEach(i => c.Instance.AddTriggerIconTransition(i, (int)RandomSlots.Cashpay)); }).InstancePerLifetimeScope();
            // Named so the three adapter registrations can be resolved apart. A Named registration
            // is not exposed as the plain type, so an unnamed resolve of
            // RandomFeatureAdapterComponent does not reach them.
            builder.Register(c => new RandomFeatureAdapterComponent(RandomFeatureType.FirstPickProgressive)).Named< RandomFeatureAdapterComponent>(ProgressiveFeatureKey).InstancePerLifetimeScope();
            // The trigger icon id here is the raw literal 16, not taken from SymbolIcons.
            builder.Register(c => new RandomFeatureIconMapping<IRandomFeatureItem>(c.ResolveNamed<RandomFeatureAdapterComponent>(ProgressiveFeatureKey))).OnActivated(c => c.Instance.AddTriggerIconTransition(16, (int)RandomSlots.Progressives)).InstancePerLifetimeScope();
            builder.Register(c => new RandomFeatureAdapterComponent(RandomFeatureType.Progressive)).Named<RandomFeatureAdapterComponent>(RandomFeatureKey).InstancePerLifetimeScope();
            // Unlike the other mappings, this one adds no trigger transition on activation.
            builder.Register(c => new RandomFeatureIconMapping<IRandomFeatureItem>(c.ResolveNamed<RandomFeatureAdapterComponent>(RandomFeatureKey))).InstancePerLifetimeScope();
            builder.Register(c => new RandomFeatureAdapterComponent(RandomFeatureType.FinishFirstPickProgressive)).Named<RandomFeatureAdapterComponent>(FinishProgressiveFeatureKey).InstancePerLifetimeScope();
            builder.Register(c => new RandomFeatureIconMapping<IRandomFeatureItem>(c.ResolveNamed<RandomFeatureAdapterComponent>(FinishProgressiveFeatureKey))).OnActivated(c => c.Instance.AddTriggerIconTransition(18, (int)RandomSlots.ProgressivesFinish)).InstancePerLifetimeScope();
            // Resolving IEnumerable collects every RandomFeatureIconMapping registration in the
            // scope, the six above among them, in registration order. The sixth argument is twice
            // ReelCount, so with 5 reels it is 10.
            builder.Register(c => new RandomFeatureConfig<IRandomFeatureItem>(
                c.Resolve<IGraphicsSlotParams>().ReelCount,
                1,
                1,
                1000,
                600,
                c.Resolve<IGraphicsSlotParams>().ReelCount * 2,
                c.Resolve<IEnumerable<RandomFeatureIconMapping<IRandomFeatureItem>>>()
            )).InstancePerLifetimeScope();
            // Takes the mapping list from the config instead of resolving it again, so the
            // detector and the config are built from the same resolved mappings.
            builder.Register(c => new RandomFeatureDetector<IRandomFeatureItem>(c.Resolve<RandomFeatureConfig<IRandomFeatureItem>>().FeatureIconMappings))
                .As<IRandomFeatureDetector<IRandomFeatureItem>>()
                .InstancePerLifetimeScope();
            builder.RegisterType<RandomFeatureHolderFactory>().As<IRandomFeatureHolderFactory<IRandomFeatureItem>>()
                .InstancePerLifetimeScope();
            builder.RegisterType<RandomFeatureStateController<IRandomFeatureItem>>().As<IStateController<IRandomFeatureItem>>()
                .InstancePerLifetimeScope();
            builder.RegisterType<RandomFeatureComponent<IRandomFeatureItem>>().InstancePerLifetimeScope();

            builder.RegisterType<Slot180FadeComponent>().InstancePerLifetimeScope();
        }
    }
}
