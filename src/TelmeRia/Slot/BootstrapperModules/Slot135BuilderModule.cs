/*
 * Sets up the container for the game whose module is Slot135BuilderModule. It layers registrations
 * over the DynamicGameStateMachineBuilderModule base. It builds a respin-style game on a rhombus
 * reel engine with expandable, sticky and substitute wilds, a progression map bonus and a progress
 * panel. It reuses the Slot129 panel and provider factory and the Slot137 sound component. The
 * game logic is a custom state machine over SpinResponse. Registrations are resolved per lifetime
 * scope, and the progress panel chain depends on one type being exposed under another.
 */
using Autofac;
using System.Collections.Generic;
using TelmeRia.Slot.Actions.Lines.Animations;
using TelmeRia.Slot.Components;
using TelmeRia.Slot.Components.ProgressPanel;
using TelmeRia.Slot.EnvironmentComponents;
using TelmeRia.Slot.Footer;
using TelmeRia.Slot.ReferenceAnticipators;
using TelmeRia.Slot.Slot.Slot129.ProgressPanel;
using TelmeRia.Slot.Slot.Slot134.SubstituteWild;
using TelmeRia.Slot.Slot.Slot135.ProgressBonus;
using TelmeRia.Slot.Slot.Slot135.ReferenceAnimation;
using TelmeRia.Slot.Slot.Slot135.SlotAnimation;
using TelmeRia.Slot.Slot.Slot135.WildAnimations;
using TelmeRia.Slot.Slot.Slot137;
using TelmeRia.Slot.SlotCommon;
using TelmeRia.Slot.SlotCommon.GameStateMachine;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Shared.BootstrapperModules;
using TelmeRia.Shared.Slot.EnvironmentComponents;
using TelmeRia.Shared.Slot.ReelEngineInfra;
using TelmeRia.Shared.Slot.SlotEventSenders;
using TelmeRia.Slot.Slot.Slot135;
using TelmeRia.Slot.RespinsSlot;
using TelmeRia.Slot.Slot.Slot129;
using Slots.Common;

namespace TelmeRia.Slot.BootstrapperModules
{

	public class Slot135BuilderModule : DynamicGameStateMachineBuilderModule
	{
		protected override void Load(ContainerBuilder builder)
		{
			// Base registrations come first, so any of the same services registered below take
			// precedence.
			base.Load(builder);

			builder.RegisterType<Slot135SlotParams>().As<IGraphicsSlotParams>().InstancePerLifetimeScope();
			builder.RegisterType<Slot135ExpandableWildComponent>().InstancePerLifetimeScope();
			builder.RegisterType<Slot135ExpandableWildOperations>().InstancePerLifetimeScope();
			builder.RegisterType<Slot135StickyWildComponent>().InstancePerLifetimeScope();
			builder.RegisterType<RespinFooterEventSenderComponent>().As<FooterEventSenderComponent>().InstancePerLifetimeScope();
			// The activator and its name convention are created once, when Load runs. The same
			// activator object is handed to the ReferenceFlyingAnimationComponent of every
			// lifetime scope.
			builder.RegisterType<ReferenceFlyingAnimationComponent>().WithParameter(new TypedParameter(typeof(IReferenceObjectActivator), new ReferenceObjectActivator(new AnimationNameConvention()))).InstancePerLifetimeScope();
			builder.RegisterType<Slot135RegularSpinAnimationComponent>().As<RegularSpinAnimationComponent>().InstancePerLifetimeScope();
			builder.RegisterType<Slot135RespinFreeSpinAnimationComponent>().As<FreeSpinAnimationComponent>().InstancePerLifetimeScope();
			builder.RegisterType<Game129NetAPIProviderFactory>().As<IProviderFactory>().InstancePerLifetimeScope();
			builder.RegisterType<Slot135FairyAnimationComponent>().InstancePerLifetimeScope();
			// Both IGraphicsSlotParams lookups return the single Slot135SlotParams instance of the
			// scope. Because the constructor is called by hand, only these four arguments are
			// supplied.
			builder.Register(c => new Slot135WildActivatorComponent(
				c.Resolve<IGraphicsSlotParams>().ReelCount, c.Resolve<IGraphicsSlotParams>().WildIcons, 1, new List<int>{2 })
			).InstancePerLifetimeScope();
			builder.RegisterType<Slot135IconsFinder>().As<IIconsFinder>().InstancePerLifetimeScope();
			builder.RegisterType<Slot135SubstituteIconsHolder>().As<ISubstituteIconsHolder>().InstancePerLifetimeScope();
			// The int parameter 33 is also one of the values given to
			// DefaultIconsDrawOrderComponent below.
			builder.RegisterType<Slot135SubstituteWildComponent>().WithParameter(new TypedParameter(typeof(int), 33)).InstancePerLifetimeScope();
			// Listed under both its own type and ISlotBonus, so both lookups return one shared
			// instance within a scope.
			builder.RegisterType<Slot135ProgressionGameMapComponent>().AsSelf().As<ISlotBonus>().InstancePerLifetimeScope();
			builder.Register(c => new	DefaultIconsDrawOrderComponent(new List<int>() { 32, 33 }, null)
				).InstancePerLifetimeScope();
			// Resolving Slot129ProgressPanelView returns the Slot135ProgressPanelView registered
			// next, so the panel drives the Slot135 view.
			builder.Register(c => new Slot129ProgressPanel(c.Resolve<Slot129ProgressPanelView>(), new List<int>() { 13 })).InstancePerLifetimeScope();
			builder.Register(c => new Slot135ProgressPanelView(c.Resolve<IEventAggregator>(), 13, 17, c.Resolve<ReferenceFlyingAnimationComponent>()))
				.As<Slot129ProgressPanelView>().InstancePerLifetimeScope();
			builder.RegisterType<Slot135ProgressPanelComponent>().InstancePerLifetimeScope();
			builder.RegisterType<RandomSlotSoundsComponent>().InstancePerLifetimeScope();
			builder.RegisterType<WelcomeSoundComponent>().InstancePerLifetimeScope();
			builder.Register(c => new Slot137SoundComponent("reels_spin_0", "reels_spin_1", "reels_spin_0")).InstancePerLifetimeScope();
			// Replaces the base game logic with a state machine parameterised by SpinResponse.
			builder.Register(c => new CustomGameStateMachineComponent<Slot135GameStateMachine<SpinResponse>>()).As<BaseGameLogicComponent>().InstancePerLifetimeScope();
			builder.RegisterType<RightIconModelComponent>().As<DefaultIconModelComponent>().InstancePerLifetimeScope();
			builder.Register(c => new RhombusReelEngineComponent(new[] { 5, 4, 3, 4, 5 }, new RhombusReelEngineOffsetCalculator(), true)).As<ReelEngineComponentBase>().InstancePerLifetimeScope();
			builder.RegisterType<FooterWithTotalWinComponent>().As<FooterComponent>().InstancePerLifetimeScope();
			builder.RegisterType<RespinExperienceComponent>().As<ExperienceComponent>().InstancePerLifetimeScope();
			builder.RegisterType<Slot135StartBonusComponent>().As<StartBonusComponent>().InstancePerLifetimeScope();
			builder.RegisterType<SlotCenteringComponentLayout>().As<SlotCenteringComponent>().InstancePerLifetimeScope();
		}
	}
}
