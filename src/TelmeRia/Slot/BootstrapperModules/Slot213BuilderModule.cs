/*
 * Configures the Autofac registrations for machine 213 on top of the shared multi-engine module.
 * The custom config is loaded once per lifetime scope and exposed under three services, and its
 * Regular section is registered separately. Several factory lambdas read config values such as the
 * scatter icon ids, the rock appearance position and the regular engine indices. Machine 199
 * animation and landing helpers are reused next to this machine's bag, sticky-icon, tornado and
 * jackpot types. Most registrations are one instance per scope, while the two popup controllers
 * are created per resolve and left for their callers to dispose.
 */
using System.Collections.Generic;
using Autofac;
using TelmeRia.Shared;
using TelmeRia.Shared.BootstrapperModules;
using TelmeRia.Shared.Popups.Jackpot;
using TelmeRia.Shared.Slot.Components.PopupsComponents.InnerJackpot;
using TelmeRia.Shared.Slot.EnvironmentComponents;
using TelmeRia.Shared.Slot.MultiEngine;
using TelmeRia.Shared.Slot.SlotCommon.Slot199;
using TelmeRia.Shared.Slot.SlotCommon.Slot213;
using TelmeRia.Shared.Slot.SlotEventSenders;
using TelmeRia.Slot.Actions.Lines.Animations;
using TelmeRia.Slot.Components;
using TelmeRia.Slot.Components.LandingAnimator;
using TelmeRia.Slot.EnvironmentComponents;
using TelmeRia.Slot.Footer;
using TelmeRia.Slot.MultiEngine;
using TelmeRia.Slot.Slot.Slot137;
using TelmeRia.Slot.Slot.Slot147;
using TelmeRia.Slot.Slot.Slot199;
using TelmeRia.Slot.Slot.Slot199.Components;
using TelmeRia.Slot.Slot.Slot199.Controllers;
using TelmeRia.Slot.Slot.Slot203;
using TelmeRia.Slot.Slot.Slot211.ChangeBet;
using TelmeRia.Slot.Slot.Slot213;
using TelmeRia.Slot.Slot.Slot213.AnimationProviders;
using TelmeRia.Slot.Slot.Slot213.Components;
using TelmeRia.Slot.Slot.Slot213.Controllers;
using TelmeRia.Slot.Slot.Slot213.Models;
using TelmeRia.Slot.SlotCommon;
using TelmeRia.Slot.SlotCommon.Slot125.Config;
using Monosyne.Utils;
using Slots.Common.Utils;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.PririTix;

namespace TelmeRia.Slot.BootstrapperModules
{
	public class Slot213BuilderModule : MultiEngineComponentsBuilderModule
	{
		/// <summary>
		/// Private, so a derived module cannot point the config load at another machine.
		/// </summary>
		private int MachineId => 213;

		protected override void Load(ContainerBuilder builder)
		{
			// Runs first so the registrations below replace same-service defaults from the base
			// module when a single instance is resolved.
			base.Load(builder);

			// Registered without a lifetime, so each resolve builds a new controller;
			// ExternallyOwned leaves its disposal to the code that resolved it.
			builder.RegisterType<InnerJackpotPopupController<InnerJackpotPopupWithSkipV3>>().ExternallyOwned();

			// A single instance per scope serves both as Slot213SlotParams and as
			// IGraphicsSlotParams.
			builder.Register(
				c => PostConstructionFactory.Create(() => new Slot213SlotParams()))
				.AsSelf()
				.As<IGraphicsSlotParams>()
				.InstancePerLifetimeScope();

			// All three services resolve to the same loaded config within a scope, so a component
			// asking for ITransformationConfig sees the same object as one asking for
			// IJackpotConfig.
			builder.Register(
				c => c.Resolve<ISlotConfigManager>()
					.LoadCustomConfig<Slot213Config>(MachineId))
					.AsSelf()
					.As<ITransformationConfig>()
					.As<IJackpotConfig>()
					.InstancePerLifetimeScope();

			// Exposes the Regular section as its own type, taken from the scoped config rather
			// than loaded again.
			builder.Register(
				c => c.Resolve<Slot213Config>().Regular)
				.InstancePerLifetimeScope();

			// TypedParameter.From(0) supplies an int constructor argument of 0, which the
			// container could not resolve by type.
			builder.RegisterType<Slot199ReelsTouchAreaComponent>().WithParameter(TypedParameter.From(0))
				.As<ReelsTouchAreaComponent>().InstancePerLifetimeScope();
			builder.RegisterType<Game213NetApiProviderFactory>().As<IProviderFactory>().InstancePerLifetimeScope();

			builder.RegisterType<Slot213IconEnumeratorComponent>().As<IconEnumeratorComponent>().InstancePerLifetimeScope();

			builder.RegisterType<Slot213FooterComponent>().As<FooterComponent>().InstancePerLifetimeScope();

			builder.RegisterType<MultiEngineSingleHolderLineRendererComponent>().As<LineRendererComponent>().InstancePerLifetimeScope();

			builder.RegisterType<Slot147PopupEventSenderComponent>().As<PopupEventSenderComponent>().InstancePerLifetimeScope();

			builder.RegisterType<Slot213ScatterAnimationComponent>().As<ScatterAnimationComponent>().InstancePerLifetimeScope();
			builder.RegisterType<Slot213RegularSpinAnimationComponent>().As<RegularSpinAnimationComponent>().InstancePerLifetimeScope();
			builder.RegisterType<Slot213FreeSpinsAnimationComponent>().As<FreeSpinAnimationComponent>().InstancePerLifetimeScope();

			builder.RegisterType<Slot213MultiEngineBonusAnimationComponent>().As<BonusAnimationComponent>().InstancePerLifetimeScope();

			// These position, naming and icon animation services come from machine 199 and are
			// bound to the shared interfaces.
			builder.RegisterType<Slot199PositionsProvider>().As<ILandingPositionsProvider>().InstancePerLifetimeScope();
			builder.RegisterType<Slot199IconsAnimationNameConvention>().As<ISlot199IconsAnimationNameConvention>().InstancePerLifetimeScope();
			builder.RegisterType<Slot199IconsAnimationProvider>().As<IIconsAnimationProvider>().InstancePerLifetimeScope();

			// These three services are also resolved explicitly in the rocks particle registration
			// below.
			builder.RegisterType<Slot213ParticleAnimationProvider>().As<IParticleAnimationProvider>().InstancePerLifetimeScope();
			builder.RegisterType<ParticleNameConvention>().As<IParticleNameConvention>().InstancePerLifetimeScope();
			builder.RegisterType<Slot213HolderNameConvention>().As<IHolderNameConvention>().InstancePerLifetimeScope();


			builder.RegisterType<Slot213OverlayIconsAnimationController>().InstancePerLifetimeScope();

			
			builder.RegisterType<Slot213IconsStateProvider>().InstancePerLifetimeScope();
			builder.RegisterType<Slot213StickyIconsStateProvider>().InstancePerLifetimeScope();
			builder.RegisterType<Slot213StickyIconsProvider>().InstancePerLifetimeScope();

			builder.RegisterType<Slot213TornadoActionProvider>().InstancePerLifetimeScope();

			builder.RegisterType<Slot213AnimationComponent>().InstancePerLifetimeScope();
			builder.RegisterType<Slot213JackpotComponent>().InstancePerLifetimeScope();
			builder.RegisterType<StartSlotPopupComponent>().InstancePerLifetimeScope();
			builder.RegisterType<CompositeLandingAnimatorComponent>().InstancePerLifetimeScope();

			builder.RegisterType<Slot213BagController>().InstancePerLifetimeScope();
			builder.RegisterType<Slot213BagComponent>().InstancePerLifetimeScope();

			builder.RegisterType<Slot213ChangeBetPopupComponent>().InstancePerLifetimeScope();
			builder.RegisterType<Slot213DenominationComponent>().InstancePerLifetimeScope();

			builder.RegisterType<TotalWinAnimationComponent>().InstancePerLifetimeScope();

			builder.RegisterType<Slot137SoundComponent>().InstancePerLifetimeScope();
			builder.RegisterType<RandomSlotSoundsComponent>().InstancePerLifetimeScope();

			builder.Register(
					c => new MultiEngineReelEngineComponent(true))
				.As<ReelEngineComponentBase>()
				.InstancePerLifetimeScope();

			builder.Register(
					c => new MultiEngineDefaultReelEngineComponent(0))
				.InstancePerLifetimeScope();

			// Reuses the machine 203 tooltip component with the bag button and bag tooltip names.
			builder.Register(c => new Slot203JackpotTooltipComponent(
				"btn_bag_tooltip",
				"bag_tooltip", false)).InstancePerLifetimeScope();

			builder.Register(c => new CustomBackgroundComponent(
				"reels_bg",
				"regular_reels",
				"fs_reels", "respin")).InstancePerLifetimeScope();

			// Built by hand because the rock position value comes from a config property rather
			// than a registered service.
			builder.Register(c => new Slot213RocksParticleComponent(
					c.Resolve<IParticleAnimationProvider>(),
					c.Resolve<IParticleNameConvention>(),
					c.Resolve<IHolderNameConvention>(), c.Resolve<Slot213Config>().CorrectRockAppearPosition))
				.InstancePerLifetimeScope();

			builder.Register(
					c => new LandedIconComponent(c.Resolve<Slot213Config>().ScatterIconIds, "anim",
						new[] { "anticipation" }))
				.InstancePerLifetimeScope();

			// Copies the regular engine indices into a new List<int>, so the animator holds its
			// own list; the scatter ids are the same ones given to the landed-icon component
			// above.
			builder.Register(c =>
					new ParametricLandingAnimationComponent<ParametricLandingAnimator>(new List<int>(c.Resolve<Slot213Config>().RegularEngineIndex.GetArray()), true, 3, new[] { 4, 4, 4, 4, 4 },
						c.Resolve<Slot213Config>().ScatterIconIds))
				.As<ILandingAnimator>()
				.InstancePerLifetimeScope();

			// Same per-resolve, externally owned registration as the machine 211 change-bet
			// controller.
			builder.RegisterType<ChangeBetPopupController>().ExternallyOwned();
		}
	}
}
