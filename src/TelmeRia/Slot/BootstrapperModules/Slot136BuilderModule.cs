/*
 * Registers the components for the game configured by Slot136BuilderModule after the
 * DynamicGameStateMachineBuilderModule base. This game plays big-icon video: it activates the big
 * video, releases icon video, scales the scene and uses big-icon versions of the regular, scatter
 * and free-spin animations. Slot params, sounds and footer are set up through direct construction
 * with fixed arguments. Every registration is per lifetime scope.
 */
using Autofac;
using TelmeRia.Slot.BigVideoActions;
using TelmeRia.Slot.BigVideoActions.Lines.Animations;
using TelmeRia.Slot.EnvironmentComponents;
using TelmeRia.Slot.Footer;
using TelmeRia.Slot.Actions.Lines.Animations;
using TelmeRia.Slot.Components;
using TelmeRia.Slot.SlotCommon;
using TelmeRia.Core;
using TelmeRia.Shared.BootstrapperModules;
using TelmeRia.Shared.Slot.EnvironmentComponents;

namespace TelmeRia.Slot.BootstrapperModules
{
	public class Slot136BuilderModule : DynamicGameStateMachineBuilderModule
	{
		protected override void Load(ContainerBuilder builder)
		{
			base.Load(builder);

			builder.Register(c => new BigVideoActivatorComponent(false)).InstancePerLifetimeScope();
			// Slot params are created with an object initializer that sets SceneVersion to V3.
			// Every scope gets a new instance with that setting.
			builder.Register(c => new SeparatedResourceSlotParams { SceneVersion = ContentSystem.Scenes.SceneVersion.V3}).As<IGraphicsSlotParams>().InstancePerLifetimeScope();
			builder.Register(c => new AlternativeFreeSpinsBgSoundComponent(new[] { "reels_spin_0" })).InstancePerLifetimeScope();
			builder.Register(c => new DeinitializeIconsVideoComponent(12)).InstancePerLifetimeScope();
			builder.Register(c => new ScaleComponent(new Monosyne.Vector2D(-38, 0.0f), new Monosyne.Vector2D(1.1f, 1.1f))).InstancePerLifetimeScope();
			builder.RegisterType<FooterWithTotalWinComponent>().As<FooterComponent>().InstancePerLifetimeScope();
			builder.RegisterType<SymbolIconModelComponent>().As<DefaultIconModelComponent>().InstancePerLifetimeScope();
			builder.RegisterType<GameConfigIconEnumeratorComponent>().As<IconEnumeratorComponent>().InstancePerLifetimeScope();
			builder.RegisterType<WelcomeSoundComponent>().InstancePerLifetimeScope();
			builder.RegisterType<TotalWinAnimationComponent>().InstancePerLifetimeScope();
			builder.RegisterType<RandomSlotSoundsComponent>().InstancePerLifetimeScope();
			builder.RegisterType<AdditionalFreeSpinsBgComponent>().InstancePerLifetimeScope();
			// These three overrides replace the base animation services with their big-icon
			// variants, so every consumer that resolves the base animation types receives the
			// big-icon versions.
			builder.RegisterType<RegularSpinWithBigIconAnimationComponent>().As<RegularSpinAnimationComponent>().InstancePerLifetimeScope();
			builder.RegisterType<ScatterWithBigIconAnimationComponent>().As<ScatterAnimationComponent>().InstancePerLifetimeScope();
			builder.RegisterType<FreeSpinWithBigIconAnimationComponent>().As<FreeSpinAnimationComponent>().InstancePerLifetimeScope();
		}
	}
}
