/*
 * Registers the dependency-injection services for sub-game 171 on top of the shared state-machine
 * registrations. These are a config loaded by sub-game id, slot params, several game-specific
 * replacements of base component types, and components built with fixed icon ids and values. Every
 * registration is shared per lifetime scope, so components resolved within one scope receive the
 * same instances. The base registrations run first, so for any service registered both there and
 * here, a single resolve returns the one registered here.
 */
using Autofac;
using TelmeRia.Shared;
using TelmeRia.Shared.BootstrapperModules;
using TelmeRia.Slot.Actions.Lines.Animations;
using TelmeRia.Slot.Components;
using TelmeRia.Slot.Components.LandingAnimator;
using TelmeRia.Slot.EnvironmentComponents;
using TelmeRia.Slot.ExtraWinsComponents;
using TelmeRia.Slot.Footer;
using TelmeRia.Slot.Slot.Slot129;
using TelmeRia.Slot.Slot.Slot129.NonAnticipator;
using TelmeRia.Slot.Slot.Slot154.BreakingTiles;
using TelmeRia.Slot.Slot.Slot171;
using TelmeRia.Slot.Slot.Slot171.BigMegaWin;
using TelmeRia.Slot.Slot.Slot171.BreakingTiles;
using TelmeRia.Slot.SlotCommon;
using TelmeRia.Slot.SlotCommon.Slot125.Config;
using TelmeRia.Slot.SlotCommon.Slot171;
using Monosyne;
using Slots.Common.Utils;
using System.Collections.Generic;

namespace TelmeRia.Slot.BootstrapperModules
{
	public class Slot171BuilderModule : DynamicGameStateMachineBuilderModule
	{
		/// <summary>
		/// Virtual so that a derived module can load a different custom config by overriding only
		/// this id; the config lambda below reads it at resolve time.
		/// </summary>
		protected virtual int SubGameId => 171;

		protected override void Load(ContainerBuilder builder)
		{
			base.Load(builder);

			// The lambda runs once per lifetime scope, so the same loaded Slot171Config object is
			// returned both for its own type and for IJackpotConfig.
			builder.Register(c => c.Resolve<ISlotConfigManager>().LoadCustomConfig<Slot171Config>(SubGameId))
				.AsSelf()
				.As<IJackpotConfig>()
				.InstancePerLifetimeScope();

			builder.RegisterType<Slot171SlotParams>()
				.As<IGraphicsSlotParams>()
				.InstancePerLifetimeScope();

			builder.Register(c => new ScaleComponent(
				new Vector2D(-20f, -8f), new Vector2D(1.1f, 1.1f)))
				.InstancePerLifetimeScope();

			// Each As<Base> registration means that requests for the base component type receive
			// this subclass instead.
			builder.RegisterType<Slot171MegaWinComponent>()
				.As<MegaWinComponent>()
				.InstancePerLifetimeScope();

			builder.RegisterType<Slot171BigWinComponent>()
				.As<BigWinComponent>()
				.InstancePerLifetimeScope();

			builder.RegisterType<FooterWithTotalWinComponent>()
				.As<FooterComponent>()
				.InstancePerLifetimeScope();

			builder.RegisterType<RightIconModelComponent>()
				.As<DefaultIconModelComponent>()
				.InstancePerLifetimeScope();

			builder.RegisterType<Slot171StartBonusComponent>()
				.As<StartBonusComponent>()
				.InstancePerLifetimeScope();

			builder.RegisterType<Slot171RegularAnimationComponent>()
				.As<RegularSpinAnimationComponent>()
				.InstancePerLifetimeScope();

			builder.RegisterType<NonAnticipatorBonusAnimationComponent>()
				.As<BonusAnimationComponent>()
				.InstancePerLifetimeScope();

			builder.RegisterType<NonAnticipatorScatterAnimationComponent>()
				.As<ScatterAnimationComponent>()
				.InstancePerLifetimeScope();

			builder.RegisterType<NonAnticipatorFreespinAnimationComponent>()
				.As<FreeSpinAnimationComponent>()
				.InstancePerLifetimeScope();

			// Registered without As, so these are resolvable only under their own concrete types.
			builder.RegisterType<Slot171TooltipComponent>()
				.InstancePerLifetimeScope();

			builder.RegisterType<CompositeLandingAnimatorComponent>()
				.InstancePerLifetimeScope();

			builder.RegisterType<Slot171BreakingTilesComponent>()
				.InstancePerLifetimeScope();

			builder.RegisterType<Slot129StickyWildComponent>()
				.InstancePerLifetimeScope();

			// Uses the same ScatterIconIds list as the landed-icon and landing-animator
			// registrations below, so changing that constant changes all three; the 20 here
			// matches the int given to BaseStickyWildHelper.
			builder.Register(c => new StickyIconsDrawOrderComponent(Slot171Constants.ScatterIconIds, new int[] { 20 }))
				.InstancePerLifetimeScope();

			// TypedParameter supplies 20 to the constructor parameter of type int.
			builder.RegisterType<BaseStickyWildHelper>()
				.WithParameter(TypedParameter.From(20))
				.InstancePerLifetimeScope();

			builder.RegisterType<AlternativeFreeSpinsBgSoundComponent>()
				.WithParameter(TypedParameter.From("reels_spin_0".GetArray()))
				.InstancePerLifetimeScope();

			// The explicit IList<int> type argument lets this match a constructor parameter
			// declared as IList<int>, because TypedParameter matches by that exact type.
			builder.RegisterType<Slot171JackpotComponent>()
				.WithParameter(TypedParameter.From<IList<int>>(Slot171Constants.JackpotProgressiveIds))
				.InstancePerLifetimeScope();

			builder.RegisterType<Slot154BreakingTilesParameters>()
				.As<IBreakingTilesParameters>()
				.InstancePerLifetimeScope();

			builder.RegisterType<Slot171TileItems>()
				.As<ITileItemsWithLevel>()
				.InstancePerLifetimeScope();

			builder.RegisterType<Slot171ProgressBarItem>()
				.As<IProgressBarItemWithLevel>()
				.InstancePerLifetimeScope();

			builder.Register(c => new LandedIconComponent(Slot171Constants.ScatterIconIds, "anim", new string[] { "anticipation" }))
				.InstancePerLifetimeScope();

			builder.Register(c => new BaseSingleLandingAnimationComponent<Slot129ScatterLandingAnimator>(false, Slot171Constants.ScatterIconIds.ToArray()))
				.As<ILandingAnimator>()
				.InstancePerLifetimeScope();
		}
	}
}
