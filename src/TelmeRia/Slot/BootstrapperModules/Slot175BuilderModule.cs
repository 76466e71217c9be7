/*
 * Registers the services for sub-game 175 after the shared state-machine registrations. These
 * include respin game logic and experience, a game-specific reel engine, footer and animation
 * replacements, and landing-related components built with fixed icon ids. Each registration is
 * shared per lifetime scope. Two landing animators are both registered as ILandingAnimator;
 * resolving a collection of that service returns both in registration order, while a single
 * resolve returns the last one.
 */
using Autofac;
using TelmeRia.Shared.BootstrapperModules;
using TelmeRia.Shared.Slot.EnvironmentComponents;
using TelmeRia.Shared.Slot.SlotEventSenders;
using TelmeRia.Slot.Actions.Lines.Animations;
using TelmeRia.Slot.Components;
using TelmeRia.Slot.Components.LandingAnimator;
using TelmeRia.Slot.EnvironmentComponents;
using TelmeRia.Slot.Footer;
using TelmeRia.Slot.ReferenceAnticipators;
using TelmeRia.Slot.RespinsSlot;
using TelmeRia.Slot.Slot.Slot129.NonAnticipator;
using TelmeRia.Slot.Slot.Slot137;
using TelmeRia.Slot.Slot.Slot175;
using TelmeRia.Slot.Slot.Slot175.Animations;
using TelmeRia.Slot.Slot.Slot175.Jackpot;
using TelmeRia.Slot.SlotCommon;
using Monosyne;
using System.Collections.Generic;

namespace TelmeRia.Slot.BootstrapperModules
{
	public class Slot175BuilderModule : DynamicGameStateMachineBuilderModule
	{
		protected override void Load(ContainerBuilder builder)
		{
			base.Load(builder);

			// AsSelf keeps Slot175SlotParams resolvable by its concrete type alongside
			// IGraphicsSlotParams, with one shared instance per scope.
			builder.RegisterType<Slot175SlotParams>().AsSelf()
				.As<IGraphicsSlotParams>()
				.InstancePerLifetimeScope();

			builder.RegisterType<ReferenceAnticipatorsActivatorComponent>()
				.As<AnticipatorsActivatorComponent>()
				.InstancePerLifetimeScope();

			// The respin listener and state machine replace the spin listener and base game logic
			// types wherever those are requested.
			builder.RegisterType<RespinsAutoSpinLogicComponentListener>()
				.As<SpinGameLogicComponentListener>()
				.InstancePerLifetimeScope();

			builder.RegisterType<RespinStateMachineComponent>()
				.As<BaseGameLogicComponent>()
				.InstancePerLifetimeScope();

			builder.RegisterType<RightIconModelComponent>()
				.As<DefaultIconModelComponent>()
				.InstancePerLifetimeScope();

			builder.RegisterType<FooterWithTotalWinComponent>()
				.As<FooterComponent>()
				.InstancePerLifetimeScope();

			builder.RegisterType<RespinExperienceComponent>()
				.As<ExperienceComponent>()
				.InstancePerLifetimeScope();

			builder.RegisterType<Slot175FooterEventSenderComponent>()
				.As<FooterEventSenderComponent>()
				.InstancePerLifetimeScope();

			builder.RegisterType<SlotCenteringComponentLayout>()
				.As<SlotCenteringComponent>()
				.InstancePerLifetimeScope();

			builder.RegisterType<GameConfigIconEnumeratorComponent>()
				.As<IconEnumeratorComponent>()
				.InstancePerLifetimeScope();

			builder.RegisterType<Slot175ScatterAnimationComponent>()
				.As<ScatterAnimationComponent>()
				.InstancePerLifetimeScope();

			builder.RegisterType<Slot175RegularSpinAnimationComponent>()
				.As<RegularSpinAnimationComponent>()
				.InstancePerLifetimeScope();

			builder.RegisterType<Slot175RespinFreeSpinAnimationComponent>()
				.As<FreeSpinAnimationComponent>()
				.InstancePerLifetimeScope();

			builder.RegisterType<NonAnticipatorBonusAnimationComponent>()
				.As<BonusAnimationComponent>()
				.InstancePerLifetimeScope();

			// Registered without As, so these are resolvable only by their own concrete types.
			builder.RegisterType<TotalWinAnimationComponent>()
				.InstancePerLifetimeScope();

			builder.RegisterType<Slot137SoundComponent>()
				.InstancePerLifetimeScope();

			builder.RegisterType<AdditionalFreeSpinsBgComponent>()
				.InstancePerLifetimeScope();

			builder.RegisterType<RandomSlotSoundsComponent>()
				.InstancePerLifetimeScope();

			builder.RegisterType<Slot175NudgingComponent>()
				.InstancePerLifetimeScope();

			builder.RegisterType<Slot175StickyIconComponent>()
				.InstancePerLifetimeScope();

			builder.RegisterType<Slot175JackpotComponent>()
				.InstancePerLifetimeScope();

			builder.RegisterType<CompositeLandingAnimatorComponent>()
				.InstancePerLifetimeScope();

			// Built by a lambda so that the constructor argument is fixed; it is exposed only as
			// ReelEngineComponentBase, not as its own type.
			builder.Register(c => new ReelEngineComponent<Slot175ReelEngine>(true))
				.As<ReelEngineComponentBase>()
				.InstancePerLifetimeScope();

			builder.Register(c => new ScaleComponent(new Vector2D(-55f, -30f),
			    new Vector2D(1.15f, 1.15f))).InstancePerLifetimeScope();

			builder.Register(c => new StartSlotPopupComponent("default"))
				.InstancePerLifetimeScope();

			// Icon 1 here is also the id given to the conditional landing animator below.
			builder.Register(c => new StickyIconsDrawOrderComponent(new List<int>() { 1 }, new int[] { 14 }))
				.InstancePerLifetimeScope();

			// Icon ids 1, 13 and 14 are the union of the ids split between the two landing
			// animators below: 1 goes to the conditional animator, and 13 and 14 go to the Slot175
			// animator.
			builder.Register(c => new LandedIconComponent(new List<int>() { 1, 13, 14 },
				 "anim", new string[] { "anticipation" }))
				.InstancePerLifetimeScope();

			builder.Register(c => new BaseSingleLandingAnimationComponent<ConditionalLandingAnimator>(false, new int[] { 1 }))
				.As<ILandingAnimator>()
				.InstancePerLifetimeScope();

			// Registered last for ILandingAnimator, so this is the instance that a single resolve
			// of that service returns.
			builder.Register(c => new Slot175LandingAnimationComponent<Slot175LandingAnimator>(false, new int[] { 13, 14 }))
				.As<ILandingAnimator>()
				.InstancePerLifetimeScope();
		}
	}
}
