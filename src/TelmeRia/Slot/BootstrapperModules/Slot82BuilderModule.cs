/*
 * Registers a slot game that keeps the plain footer, game-logic, spin-listener and start-bonus
 * types and adds its own parameters, a stacked-animation component, a scaling component and the V3
 * start animation, each once per lifetime scope.
 */
using Autofac;
using TelmeRia.Shared.BootstrapperModules;
using TelmeRia.Slot.Components;
using TelmeRia.Slot.Components.StartSlot;
using TelmeRia.Slot.EnvironmentComponents;
using TelmeRia.Slot.Footer;
using TelmeRia.Slot.Slot.Slot82;
using TelmeRia.Slot.SlotCommon;
using TelmeRia.Slot.SlotCommon.GameStateMachine;
using Monosyne;
using Slots.Common;

namespace TelmeRia.Slot.BootstrapperModules
{
	public class Slot82BuilderModule: CommonGameStateMachineBuilderModule
	{
		protected override void Load(ContainerBuilder builder)
		{
			base.Load(builder);

			builder.RegisterType<Slot82Params>().As<IGraphicsSlotParams>().InstancePerLifetimeScope();
			// These base types are registered as themselves, so resolving them yields the plain
			// classes rather than a game-specific subclass.
			builder.RegisterType<FooterComponent>().InstancePerLifetimeScope();
			builder.RegisterType<BaseGameLogicComponent>().InstancePerLifetimeScope();
			builder.RegisterType<SpinGameLogicComponentListener>().InstancePerLifetimeScope();
			builder.RegisterType<StartBonusComponent>().InstancePerLifetimeScope();
			builder.RegisterType<Slot82SingleStackedAnimComponent<Slot82StackedAnimationComponent>>().InstancePerLifetimeScope();
			// The scale component receives the vectors (-50, 12) and (1.08, 1.08), fixed for every
			// scope.
			builder.Register(c => new ScaleComponent(new Vector2D(-50, 12), new Vector2D(1.08f, 1.08f)))
				.InstancePerLifetimeScope();
			builder.Register(c => new StartSlotAnimationV3Component("sound")).InstancePerLifetimeScope();
		}
	}
}
