/*
 * Registers slot 138 components on top of the dynamic game state machine base module. It covers
 * graphics parameters for a five-reel layout, substitute-wild and progress icon components,
 * sounds, landing animators, a free-spin panel, and the slot's own scatter, regular and free-spin
 * animations. Scatter ids 1 and 21 from the parameters are the ids given to the landed-icon
 * component, and each of the two single landing animators takes one of them. Every registration is
 * one instance per lifetime scope.
 */
using System.Collections.Generic;
using Autofac;
using TelmeRia.Shared.BootstrapperModules;
using TelmeRia.Slot.Actions.Lines.Animations;
using TelmeRia.Slot.Components;
using TelmeRia.Slot.Components.LandingAnimator;
using TelmeRia.Slot.Components.ProgressPanel;
using TelmeRia.Slot.EnvironmentComponents;
using TelmeRia.Slot.Footer;
using TelmeRia.Slot.SlotCommon;
using TelmeRia.Slot.Slot.Slot138;
using TelmeRia.Slot.Slot.Slot138.Animations;
using TelmeRia.Slot.Slot.Slot138.Progressive;
using ContentSystem.Scenes;
using ReelsEngine;

namespace TelmeRia.Slot.BootstrapperModules
{
	public class Slot138BuilderModule : DynamicGameStateMachineBuilderModule
	{
		protected override void Load(ContainerBuilder builder)
		{
			// Runs the base registrations first so the services registered below take precedence
			// as the later registrations.
			base.Load(builder);
			// A new parameter object is built once per scope. Wild ids are 2, 3, 4, 22 and 23, and
			// scatter ids are 1 and 21.
			builder.Register(c => new DefaultGraphicsSlotParams
				{
					ReelCount = 5,
					LineCount = 4,
					FooterType = FooterType.FullWin,
					WildIcons = new List<IconDescr> { new IconDescr(2, 1), new IconDescr(3, 1), new IconDescr(4, 1), new IconDescr(22, 1), new IconDescr(23, 1) },
					ScatterIcons = new List<IconDescr> { new IconDescr(1, 1), new IconDescr(21, 1) },
					ResourceConvention = new SeparatedResourceNameConvention(),
					SceneVersion = SceneVersion.V3
				}).As<IGraphicsSlotParams>()
				.InstancePerLifetimeScope();
			// The interfaces come from the slot 134 namespace. `AsSelf` is on the same
			// registration, so the interface and the concrete type resolve to one instance per
			// scope. The same holds for the holder on the next line.
			builder.RegisterType<Slot138WildInWinLinesFinder>().As<TelmeRia.Slot.Slot.Slot134.SubstituteWild.IIconsFinder>().AsSelf().InstancePerLifetimeScope();
			builder.RegisterType<Slot138SubstituteWildIconsHolder>().As<TelmeRia.Slot.Slot.Slot134.SubstituteWild.ISubstituteIconsHolder>().AsSelf().InstancePerLifetimeScope();
			builder.RegisterType<Slot138ExplodeAnimationHelper>().InstancePerLifetimeScope();
			builder.RegisterType<Slot138FooterComponent>().As<FooterComponent>().InstancePerLifetimeScope();
			builder.Register(c => new AlternativeFreeSpinsBgSoundComponent(new[] { "fs_bg_sound" })).InstancePerLifetimeScope();
			builder.RegisterType<WelcomeSoundComponent>().InstancePerLifetimeScope();
			builder.RegisterType<RandomSlotSoundsComponent>().InstancePerLifetimeScope();
			builder.RegisterType<Slot138SubstituteProgressIconsComponent>().InstancePerLifetimeScope();
			builder.RegisterType<Slot138SubstituteWildComponent>().InstancePerLifetimeScope();
			builder.RegisterType<Slot138FlyWildMultiplierComponent>().InstancePerLifetimeScope();
			builder.RegisterType<Slot138TotalWinAnimationComponent>().InstancePerLifetimeScope();
			builder.RegisterType<SymbolIconModelComponent>().As<DefaultIconModelComponent>().InstancePerLifetimeScope();
			// Tracks landing of both scatter ids declared in the graphics parameters.
			builder.Register(c => new LandedIconComponent(new List<int> { 1, 21 }, "anim", new[] { "anticipation" }))
				.InstancePerLifetimeScope();

			// This handles scatter id 1, and the next registration handles id 21 with 2 in place
			// of 3. Both are `ILandingAnimator` registrations, so a collection of that service
			// contains both, in registration order.
			builder.Register(c => new ParametricSingleLandingAnimationComponent<ParametricLandingAnimator>(false, 3, null, new[] { 1 }))
				.As<ILandingAnimator>()
				.InstancePerLifetimeScope();
			builder.Register(c => new ParametricSingleLandingAnimationComponent<ParametricLandingAnimator>(false, 2, null, new[] { 21 }))
				.As<ILandingAnimator>()
				.InstancePerLifetimeScope();

			builder.RegisterType<CompositeLandingAnimatorComponent>().InstancePerLifetimeScope();
			// The panel is given a list holding 16 and a `NullSlotBonus`. `WithId(1)` is applied
			// before returning, so the instance kept by the scope already carries that id.
			builder.Register(c =>
				{
					var component = new Slot138FreeSpinPanelComponent(
						new Slot138FreeSpinPanel(new Slot138FreeSpinPanelView(), new List<int>(new[] { 16 })),
						new NullSlotBonus());
					component.WithId(1);
					return component;
				})
				.InstancePerLifetimeScope();

			builder.RegisterType<Slot138ScatterAnimationComponent>().As<ScatterAnimationComponent>().InstancePerLifetimeScope();
			builder.RegisterType<Slot138RegularSpinAnimationComponent>().As<RegularSpinAnimationComponent>().InstancePerLifetimeScope();
			builder.RegisterType<Slot138FreeSpinAnimationComponent>().As<FreeSpinAnimationComponent>().InstancePerLifetimeScope();
			// The two vectors are passed through as given, and one `ScaleComponent` is shared per
			// scope.
			builder.Register(c => new ScaleComponent(new Monosyne.Vector2D(-25f, 15f), new Monosyne.Vector2D(1.05f, 1.05f)))
				.InstancePerLifetimeScope();
			builder.RegisterType<SlotCenteringComponentLayout>().As<SlotCenteringComponent>().InstancePerLifetimeScope();
		}
	}
}
