/*
 * Autofac module for slot machine 210, layered on the shared dynamic game state machine
 * registrations. It supplies a rhombus-shaped reel engine and the custom config under two service
 * types. It registers a respin state machine as the base game logic, along with game-specific
 * feature, sound and animation components. Several components receive a holder name as a string
 * constructor argument, and each registration lives once per lifetime scope.
 */
namespace TelmeRia.Slot.BootstrapperModules
{
    using System.Collections.Generic;
    using Autofac;
    using Monosyne;
    using ZALVETIA.Common.UI;
    using TelmeRia.Shared;
    using TelmeRia.Shared.BootstrapperModules;
    using TelmeRia.Shared.Slot.Config;
    using TelmeRia.Shared.Slot.EnvironmentComponents;
    using TelmeRia.Shared.Slot.ReelEngineInfra;
    using TelmeRia.Slot.Actions.Lines.Animations;
    using TelmeRia.Slot.Components;
    using TelmeRia.Slot.Components.LandingAnimator;
    using TelmeRia.Slot.EnvironmentComponents;
    using TelmeRia.Slot.Footer;
    using TelmeRia.Slot.Slot.Slot134.SubstituteWild;
    using TelmeRia.Slot.Slot.Slot210;
    using TelmeRia.Slot.Slot.Slot210.Config;
    using TelmeRia.Slot.Slot.Slot210.IdleIconsAnimation;
    using TelmeRia.Slot.Slot.Slot210.ReelAnticipator;
    using TelmeRia.Slot.SlotCommon;

    public class Slot210BuilderModule : DynamicGameStateMachineBuilderModule
    {
        /// <summary>
        /// Virtual so a derived module can change which custom config is loaded; the value is
        /// passed to LoadCustomConfig.
        /// </summary>
        protected virtual int MachineId => 210;

        protected override void Load(ContainerBuilder builder)
        {
            base.Load(builder);

            builder.Register(c => new Slot210SlotParams()).As<IGraphicsSlotParams>().InstancePerLifetimeScope();
            // Built by hand with the five-entry array 4, 3, 4, 3, 4, a new offset calculator and
            // true, and exposed only as ReelEngineComponentBase.
            builder.Register(c => new RhombusReelEngineComponent(new [] { 4, 3, 4, 3, 4}, new RhombusReelEngineOffsetCalculator(), true)).As<ReelEngineComponentBase>().InstancePerLifetimeScope();
            // As with two types makes ICustomGameConfig and Slot210Config resolve to one config
            // instance per scope, loaded on first resolve.
            builder.Register(c => c.Resolve<ISlotConfigManager>().LoadCustomConfig<Slot210Config>(this.MachineId)).As(typeof(ICustomGameConfig), typeof(Slot210Config)).InstancePerLifetimeScope();

            builder.RegisterType<SymbolIconModelComponent>().As<DefaultIconModelComponent>().InstancePerLifetimeScope();
            builder.RegisterType<FooterWithTotalWinComponent>().As<FooterComponent>().InstancePerLifetimeScope();
            // Registered as BaseGameLogicComponent, so consumers of the shared base type get the
            // respin state machine.
            builder.RegisterType<Slot210RespinStateMachineComponent>().As<BaseGameLogicComponent>().InstancePerLifetimeScope();

            builder.Register(c => new ScaleComponent(new Vector2D(-30, 5), new Vector2D(1.08f, 1.08f))).InstancePerLifetimeScope();
            builder.RegisterType<SlotCenteringComponentLayout>().As<SlotCenteringComponent>().InstancePerLifetimeScope();

            builder.RegisterType<Slot210Helper>().AsSelf().As<ISlot210Helper>().InstancePerLifetimeScope();

            builder.RegisterType<Slot210ReelFeatureDetector>().AsSelf().As<ISlot210ReelFeatureDetector>().InstancePerLifetimeScope();
            builder.RegisterType<Slot210IconsFinder>().AsSelf().As<IIconsFinder>().InstancePerLifetimeScope();
            // TypedParameter.From with a string fills any string constructor parameter. The
            // substitute wild, sticky, flying icon and respin components all get
            // anim_icons_holder_0, while the idle icon holder gets icons_holder.
            builder.RegisterType<Slot210SubstituteWildComponent>().InstancePerLifetimeScope().WithParameter(TypedParameter.From("anim_icons_holder_0"));
            builder.RegisterType<Slot210TwoBeastsGiftComponent>().InstancePerLifetimeScope();
            builder.RegisterType<Slot210ScatterSelectionComponent>().InstancePerLifetimeScope();
            builder.RegisterType<Slot210StickyIconsComponent>().InstancePerLifetimeScope().WithParameter(TypedParameter.From("anim_icons_holder_0"));
            builder.RegisterType<Slot210FlyingIconsComponent>().InstancePerLifetimeScope().WithParameter(TypedParameter.From("anim_icons_holder_0"));
            // The same instance resolves as itself and as IIdleIconsAnimator; WithParameter after
            // InstancePerLifetimeScope has the same effect as putting it first.
            builder.RegisterType<Slot210IdleIconsHolderComponent>().AsSelf().As<IIdleIconsAnimator>().InstancePerLifetimeScope().WithParameter(TypedParameter.From("icons_holder"));
            builder.RegisterType<AdditionalFreeSpinsBgComponent>().InstancePerLifetimeScope();
            builder.RegisterType<TotalWinAnimationComponent>().InstancePerLifetimeScope();
            builder.RegisterType<Slot210SoundComponent>().InstancePerLifetimeScope();
            builder.RegisterType<RandomSlotSoundsComponent>().InstancePerLifetimeScope();
            builder.RegisterType<WelcomeSoundComponent>().InstancePerLifetimeScope();

            builder.RegisterType<Slot210SpecialReelAnimatorComponent>().AsSelf().As<ISpecialReelAnimator>().InstancePerLifetimeScope();

            // Only ILandingAnimator is exposed; the constructor gets false, 1, a five-entry array
            // of ones and the array 4, 6, 3.
            builder.Register(c => new ParametricSingleLandingAnimationComponent<ParametricLandingAnimator>(false, 1, new[] {1, 1, 1, 1, 1}, new[] {4, 6, 3})).As<ILandingAnimator>().InstancePerLifetimeScope();
            // The id list 2, 4, 6, 3, 5 is followed by seven name strings, a longer set than the
            // two passed by the 205 module.
            builder.Register(c => new LandedIconComponent(new List<int> { 2, 4, 6, 3, 5 }, "anim", "anticipation", "idle", "loop",  "shuffle", "drop", "merge")).InstancePerLifetimeScope();
            builder.RegisterType<CompositeLandingAnimatorComponent>().InstancePerLifetimeScope();

            builder.RegisterType<Slot210RegularSpinAnimationComponent>().As<RegularSpinAnimationComponent>().InstancePerLifetimeScope();
            builder.RegisterType<Slot210ScatterAnimationComponent>().As<ScatterAnimationComponent>().InstancePerLifetimeScope();
            builder.RegisterType<Slot210RespinFreeSpinAnimationComponent>().As<FreeSpinAnimationComponent>().InstancePerLifetimeScope();
            builder.RegisterType<Slot210ReSpinsComponent>().InstancePerLifetimeScope().WithParameter(TypedParameter.From("anim_icons_holder_0"));
        }
    }
}
