/*
 * Configures machine 234 as a variant of the Slot203 module. It overrides SubGameId to 234 and
 * runs the base registrations. It then replaces the free-spin animation with a Slot125 component
 * built from two named landing animators, swaps in this machine's reel-format component and adds a
 * free-spins background component. Because these registrations come after base.Load, they become
 * the defaults for their services.
 */
using Autofac;
using ZALVETIA.Common.UI.Notifications;
using TelmeRia.Core.Factory;
using TelmeRia.Core.Icons;
using TelmeRia.Shared;
using TelmeRia.Shared.BootstrapperModules;
using TelmeRia.Shared.Slot;
using TelmeRia.Shared.Slot.EnvironmentComponents;
using TelmeRia.Shared.Slot.ScatterGame;
using ContentSystem;
using ContentSystem.Scenes;
using MinigameEngine;
using MinigameEngine.MultiEngine;
using MinigameEngine.MultiEngine.Builders;
using MinigameEngine.MultiEngine.MultiVariant;
using ReelsEngine;
using ReelsEngine.MultiEngine;
using ReelsEngine.MultiEngine.MultiVariant;
using ReelsEngine.MultiEngine.MultiVariant.TransitionStates;
using Slots.Common.Core.IconsAnimation.Core;
using Slots.Common.Core.IconsAnimation.Parameters;
using Slots.Common.Core.IconsLogic;
using Slots.Common.Resolution;
using System.Collections.Generic;
using TelmeRia.Slot.Animations;
using TelmeRia.Slot.Components;
using TelmeRia.Slot.Components.LandingAnimator;
using TelmeRia.Slot.EnvironmentComponents;
using TelmeRia.PririTix;
using TelmeRia.Slot.MultiEngine;
using TelmeRia.Slot.MultiEngine.StateMachine;
using TelmeRia.Slot.Slot.Slot203;
using TelmeRia.Slot.Slot.Slot125.Animations;
using TelmeRia.Slot.Slot.Slot203.ScatterGame;
using TelmeRia.Slot.Slot.Slot234;
using TelmeRia.Slot.SlotCommon;
using TelmeRia.Shared.Slot.MultiEngine;
using TelmeRia.Slot.Slot.Slot3;
using TelmeRia.Slot.Actions.Lines.Animations;

namespace TelmeRia.Slot.BootstrapperModules
{
	public class Slot234BuilderModule : Slot203BuilderModule
	{
		protected override int SubGameId
		{
			get { return 234; }
		}

		protected override void Load(ContainerBuilder builder)
		{
			base.Load(builder);

			// Both named animators are resolved from the container when the component is built, in
			// this order; each key must match a named ILandingAnimator registration, or resolving
			// FreeSpinAnimationComponent throws.
			builder.Register(
				c =>
					new Slot125FreeSpinsAnimationComponent(
						new List<ILandingAnimator>
						{
							c.ResolveNamed<ILandingAnimator>(Slot203FreeSpinsLandingAnimatorKey),
							c.ResolveNamed<ILandingAnimator>(BaseFreeSpinsLandingAnimatorKey),
						}))
				.As<FreeSpinAnimationComponent>()
				.InstancePerLifetimeScope();

			// Consumers asking for the Slot203 reel-format type receive the 234 subclass instead.
			builder.RegisterType<Slot234ChangeReelFormatComponent>()
				.As<Slot203ChangeReelFormatComponent>()
				.InstancePerLifetimeScope();

			builder.RegisterType<AdditionalFreeSpinsBgComponent>().InstancePerLifetimeScope();
		}
	}
}
