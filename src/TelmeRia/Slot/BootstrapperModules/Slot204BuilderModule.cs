/*
 * Configures the Autofac container for game 204 by reusing every game 137 registration and then
 * adding or replacing services with game 204 variants. Each registration here is scoped per
 * lifetime scope, so within one scope the Slot204BaseRespinDetector, the
 * Slot204ResponseReelsModifier and the loaded config are single objects shared by every component
 * that resolves them. Registration order only matters for which registration wins a service; the
 * lambdas run lazily at resolve time.
 */
using Autofac;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Shared;
using TelmeRia.Shared.Slot;
using TelmeRia.Slot.Actions.Lines.Animations;
using TelmeRia.Slot.Components.LandingAnimator;
using TelmeRia.Slot.EnvironmentComponents;
using TelmeRia.PririTix;
using TelmeRia.Slot.Interfaces;
using TelmeRia.Slot.MultiEngine;
using TelmeRia.Slot.MultiEngine.ActivityDetectors;
using TelmeRia.Slot.MultiEngine.ActivityDetectors.FreeSpins;
using TelmeRia.Slot.MultiEngine.ActivityDetectors.ReSpins;
using TelmeRia.Slot.Slot.Slot137;
using TelmeRia.Slot.Slot.Slot137.Jackpot;
using TelmeRia.Slot.Slot.Slot137.Respins;
using TelmeRia.Slot.Slot.Slot141.Engine;
using TelmeRia.Slot.Slot.Slot204;
using TelmeRia.Slot.Slot.Slot204.Icon;
using TelmeRia.Slot.Slot.Slot204.Icon.Sticky;
using TelmeRia.Slot.Slot.Slot204.Icon.Sticky.Control;
using TelmeRia.Slot.Slot.Slot204.Jackpot;
using TelmeRia.Slot.SlotCommon;
using Monosyne;
using Slots.Common.Utils;
using System.Collections.Generic;
using System.Linq;

namespace TelmeRia.Slot.BootstrapperModules
{
	public class Slot204BuilderModule : Slot137BuilderModule
	{
		protected override void Load(ContainerBuilder builder)
		{
			// Runs first so that any service registered again below becomes the default, because
			// Autofac resolves a single service to its last registration.
			base.Load(builder);
			// Several components below resolve this detector, so they all observe the same
			// instance within a scope.
			builder.Register((c) => new Slot204BaseRespinDetector(5)).InstancePerLifetimeScope();
			builder.Register((c) => PostConstructionFactory.Create(() => new Slot204SlotParams(c.Resolve<Slot204BaseRespinDetector>())))
				.As<IGraphicsSlotParams>().InstancePerLifetimeScope();

			// The config is loaded for whatever slot id is current when first resolved, and the
			// one object is exposed as four interfaces plus its own type.
			builder.Register((c) => c.Resolve<ISlotConfigManager>().LoadCustomConfig<Slot204Config>(c.Resolve<ICurrentSlotIdStorage>().CurrentSlotId))
				.As(
					typeof (ISlot137Config),
					typeof(TelmeRia.Slot.SlotCommon.Slot125.Config.IJackpotConfig),
					typeof(TelmeRia.Slot.MultiEngine.SlotSwitch.ISlotSwitcherConfig),
					typeof(TelmeRia.Slot.Slot.Slot204.Jackpot.ISlot204JackpotIconStates))
				.AsSelf()
				.InstancePerLifetimeScope();

			// The combined detector is built from the free-spins and respins detectors, configured
			// with ActiveOnAny(true). Giant moon ids come before giant jackpot ids in the icon
			// list.
			builder.Register(c =>
				new Slot204ResponseReelsModifier(
					new CompositeActivityEngineDetector(
							new FreeSpinsActivityEngineDetector(),
							new ReSpinsActivityEngineDetector()
						)
						.ActiveOnAny(true),
					Slot204Constants.GiantReelBounds,
					Slot204Constants.GiantMoonIconIds.Concat(Slot204Constants.GiantJackpotIconIds).ToList(),
					26
				)
			).InstancePerLifetimeScope();

			// Resolving the modifier rather than constructing it hands this component the same
			// instance the provider factory receives.
			builder.Register(c =>
				new Slot204GameStateMachineComponent(c.Resolve<Slot204ResponseReelsModifier>(), 4)
			)
			.As<BaseGameLogicComponent>().InstancePerLifetimeScope();

			builder.Register(c =>
				new Slot204IconEnumeratorComponent(
					c.Resolve<IRespinHelper>(), 26,
					0, Slot204Constants.FreeSpinsEngineIndexes[0], Slot204Constants.GiantMoonIconIds.Last(), Slot204Constants.IconsMapping
				)
			).As<IconEnumeratorComponent>().InstancePerLifetimeScope();

			// The game 137 modifier is given the sticky ids of both games, while the game 204
			// modifier is passed alongside it.
			builder.Register((c) => new Game137NetApiProviderFactory(
				new Slot137ResponseReelsModifier(Slot137Constants.MoonStickyIconsIds
					.Concat(Slot137Constants.JackpotStickyIconsIds)
					.Concat(Slot204Constants.GiantMoonIconIds)
					.Concat(Slot204Constants.GiantJackpotIconIds).ToList(), 26),
					c.Resolve<Slot204ResponseReelsModifier>()
			)).As<TelmeRia.Core.ReelNetAPI.IProviderFactory>().InstancePerLifetimeScope();

			builder.Register((c) => new Slot204DimmedIconsComponent(
				Slot204Constants.RegularIconIds,
				c.Resolve<Slot204BaseRespinDetector>()
			)).InstancePerLifetimeScope();

			// Icon ids 1 and 28 match the two landing animators registered next.
			builder.Register((c) => new LandedIconComponent(new List<int> { 1, 28 }, "anim", "anticipation"))
				.InstancePerLifetimeScope();
			// Both animators are registered as ILandingAnimator; resolving ILandingAnimator[]
			// below returns every such registration, including any from the base module.
			builder.Register((c) => new BaseLandingAnimationComponent<Slot137ScatterLandingAnimator>(0.GetArray(), false, 1))
				.As<ILandingAnimator>().InstancePerLifetimeScope();
			builder.Register((c) => new BaseLandingAnimationComponent<BaseLandingAnimator>(0.GetArray(), false, 28))
				.As<ILandingAnimator>().InstancePerLifetimeScope();

			// Depends on the giant sticky component registered further down, which works because
			// resolution happens only when this lambda runs.
			builder.Register(c => new Slot204FreeSpinAnimationComponent(
				c.Resolve<Slot137AnimReelEngineComponent>(),
				c.Resolve<ILandingAnimator[]>(),
				c.Resolve<ISlot137Config>(),
				c.Resolve<IRespinHelper>(),
				c.Resolve<ISlot137RespinCounterPanel>(),
				c.Resolve<Slot137RespinSoundsComponent>(),
				c.Resolve<Slot204BaseRespinDetector>(),
				c.Resolve<Slot204GiantStickyIconComponent>(),
				4,
				0
			)).As<FreeSpinAnimationComponent>().InstancePerLifetimeScope();

			builder.Register(c => new Slot204StickyIconComponent(
				Slot137Constants.MoonStickyIconsIds
				.Concat(Slot137Constants.JackpotStickyIconsIds)
				.ToList(),
				42,
				43,
				0,
				new[] { 0, 4 }
				))
			.As<Slot137StickyIconComponent>()
			.InstancePerLifetimeScope();

			builder.Register((c) => new Slot204OverlayStickyIconComponent<Slot204RegularStickyIconControl>(0,
				c.Resolve<ISlot204JackpotIconStates>().JackpotIconStates,
				c.Resolve<Slot204BaseRespinDetector>()
			)).InstancePerLifetimeScope();

			// The composite detector combines free spins, any state whose current ReSpinCount is
			// above zero, and the shared base respin detector. The position is taken from the same
			// giant reel bounds that the response modifier uses.
			builder.Register((c) => new Slot204GiantStickyIconComponent(0,
				c.Resolve<ISlot204JackpotIconStates>().JackpotIconStates,
				new CompositeActivityEngineDetector(
					new FreeSpinsActivityEngineDetector(),
					new FuncActivityEngineDetector((reels, cur, prev) => cur.ReSpinCount > 0),
					new InActivityEngineDetector(c.Resolve<Slot204BaseRespinDetector>())
				),
				Slot204Constants.GiantReelBounds.Position(),
				1250
			)).InstancePerLifetimeScope();

			builder.Register((c) => new Slot137IconsCashComponent(
				new Slot137IconsValueProvider(),
				Slot137Constants.MoonStickyIconsIds.Concat(Slot204Constants.GiantMoonIconIds).ToArray(),
				new[] { 0, 4 }
			)). InstancePerLifetimeScope();

			// Constructor arguments for these types are filled by Autofac from the registrations
			// in this and the base module.
			builder.RegisterType<Slot204JackpotComponent>().As<Slot137JackpotComponent>().InstancePerLifetimeScope();
			builder.RegisterType<Slot204JackpotTooltipComponent>().InstancePerLifetimeScope();
			builder.RegisterType<Slot204SoundComponent>().As<Slot137SoundComponent>().InstancePerLifetimeScope();
		}
	}
}
