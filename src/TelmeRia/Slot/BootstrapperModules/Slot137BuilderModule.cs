/*
 * Wires the Autofac container for slot 137 on top of the shared multi-engine registrations.
 * `base.Load` runs first. Shared popup and free-spin configuration modules are added next, and
 * then slot 137 components are registered under the shared base types for reel engine, game logic,
 * footer, icons, landing and spin animations. Nearly every registration is one instance per
 * lifetime scope, so components resolved in one scope share a single config, respin counter panel,
 * sounds component and animation reel engine. The config is loaded per scope for the current slot
 * id, and the moon and jackpot sticky icon id sets feed the response modifier, draw order, sticky
 * icon and cash components.
 */
using System.Collections.Generic;
using System.Linq;
using Autofac;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Shared;
using TelmeRia.Shared.BootstrapperModules;
using TelmeRia.Shared.OutOfcoins;
using TelmeRia.Shared.Popups.MegaWin;
using TelmeRia.Shared.Slot;
using TelmeRia.Shared.Slot.Components.PopupsComponents.InnerJackpot;
using TelmeRia.Shared.Slot.EnvironmentComponents;
using TelmeRia.Shared.Slot.FreeSpinsLogic.End.Popups;
using TelmeRia.Shared.Slot.FreeSpinsLogic.End.Popups.Configuration;
using TelmeRia.Shared.Slot.FreeSpinsLogic.ReTrigger;
using TelmeRia.Shared.Slot.FreeSpinsLogic.ReTrigger.Popups.Configuration;
using TelmeRia.Shared.Slot.FreeSpinsLogic.Start.Popups;
using TelmeRia.Shared.Slot.FreeSpinsLogic.Start.Popups.Configuration;
using TelmeRia.Shared.Slot.ReponseModifiers;
using TelmeRia.Shared.Slot.SlotEventSenders;
using TelmeRia.Slot.Actions.Lines.Animations;
using TelmeRia.Slot.Common.Denomination;
using TelmeRia.Slot.Components;
using TelmeRia.Slot.Components.LandingAnimator;
using TelmeRia.Slot.EnvironmentComponents;
using TelmeRia.PririTix;
using TelmeRia.Slot.Footer;
using TelmeRia.Slot.Interfaces;
using TelmeRia.Slot.MultiEngine;
using TelmeRia.Slot.MultiEngine.SlotSwitch;
using TelmeRia.Slot.SlotCommon;
using TelmeRia.Slot.SlotCommon.Slot125.Config;
using TelmeRia.Slot.Slot.Slot137;
using TelmeRia.Slot.Slot.Slot137.Animations;
using TelmeRia.Slot.Slot.Slot137.DrawOrder;
using TelmeRia.Slot.Slot.Slot137.Footer;
using TelmeRia.Slot.Slot.Slot137.IconEnumerator;
using TelmeRia.Slot.Slot.Slot137.Jackpot;
using TelmeRia.Slot.Slot.Slot137.ReelsEngine;
using TelmeRia.Slot.Slot.Slot137.Respins;
using TelmeRia.Slot.Slot.Slot253.Icons;
using Slots.Common.Utils;
using IconEnumeratorComponent = TelmeRia.Slot.SlotCommon.IconEnumeratorComponent;

namespace TelmeRia.Slot.BootstrapperModules
{
	public class Slot137BuilderModule : MultiEngineComponentsBuilderModule
	{
		/// <summary>
		/// Calling `base.Load` first puts these registrations after the base ones. In Autofac the
		/// last registration of a service is the default when a single instance is resolved, so any
		/// service registered again here wins over the base module's.
		/// </summary>
		protected override void Load(ContainerBuilder builder)
		{
			base.Load(builder);
			builder.RegisterType<OutOfCoinsComponent>().InstancePerLifetimeScope();
			builder.RegisterModule<ExtraWinPopupModule>();
			builder.RegisterModule<FreeSpinsStartPopupModule>();
			builder.RegisterModule<FreeSpinsEndPopupModule>();
			builder.RegisterModule<FreeSpinsReTriggerModule>();
			builder.RegisterModule<DefaultStartFreeSpinConfigurationModule>();
			builder.RegisterModule<FreeSpinsReTriggerConfigurationModule>();
			builder.RegisterModule<DefaultEndFreeSpinPopupConfigurationModule>();
			builder.RegisterModule<TelmeRia.Shared.Popups.Paytable.PaytableModule>();
			// No lifetime is set, so each resolution builds a new controller. `ExternallyOwned`
			// keeps Autofac from disposing it, which leaves its release to whoever resolved it.
			builder.RegisterType<TelmeRia.Shared.Popups.Jackpot.InnerJackpotPopupController<InnerJackpotPopupWithSkipV3>>().ExternallyOwned();

			builder.Register(c =>
				{
					return PostConstructionFactory.Create(() => new Slot137SlotParams());
				})
				.As<IGraphicsSlotParams>()
				.InstancePerLifetimeScope();

			// The lambda runs once per lifetime scope and reads the current slot id at that
			// moment. The one loaded `Slot137Config` is exposed under four services, so jackpot,
			// slot-switcher and slot-137 consumers in a scope all see the same object.
			builder.Register(c => c.Resolve<TelmeRia.Shared.ISlotConfigManager>()
					.LoadCustomConfig<Slot137Config>(c.Resolve<TelmeRia.Shared.Slot.ICurrentSlotIdStorage>().CurrentSlotId))
				.As<ISlot137Config>()
				.As<IJackpotConfig>()
				.As<ISlotSwitcherConfig>()
				.AsSelf()
				.InstancePerLifetimeScope();
			// Being registered after `base.Load`, this becomes the default
			// `DefaultIconModelComponent` for this slot.
			builder.RegisterType<IconModelComponentWithoutRecreation>().As<DefaultIconModelComponent>().InstancePerLifetimeScope();
			builder.RegisterType<MultiEngineSingleHolderLineRendererComponent>().As<LineRendererComponent>().InstancePerLifetimeScope();
			// The literal 4 is also passed to the game state machine, the free-spin animation, the
			// animation reel engine and, as a typed int parameter, the default reel engine at the
			// end.
			builder.Register(c => new Slot137ReelEngineComponent(4))
				.As<ReelEngineComponentBase>()
				.InstancePerLifetimeScope();

			builder.Register(c => new RespinMultiEngineGameStateMachineComponent(4))
				.As<BaseGameLogicComponent>()
				.InstancePerLifetimeScope();
			builder.RegisterType<RespinsAutoSpinAnimationComponent>().As<SpinGameLogicComponentListener>().InstancePerLifetimeScope();
			builder.RegisterType<Slot137FooterComponent>().As<FooterComponent>().InstancePerLifetimeScope();
			// `IconEnumeratorComponent` is registered again two lines below. The later
			// registration is the one resolved by default, and this one appears only when all
			// implementations are resolved as a collection.
			builder.RegisterType<Slot253MultiEngineIconEnumeratorComponent>().As<IconEnumeratorComponent>().InstancePerLifetimeScope();
			// This registration is separate from the `AsSelf` registration of the same type
			// further down, so within a scope `IRespinHelper` and `Slot137RespinHelper` resolve to
			// two different instances.
			builder.RegisterType<Slot137RespinHelper>().As<IRespinHelper>().InstancePerLifetimeScope();
			// Receives the scope's `IRespinHelper` and the literal 26, which the response reels
			// modifier below also receives.
			builder.Register(c => new Slot137IconEnumeratorComponent(c.Resolve<IRespinHelper>(), 26)).As<IconEnumeratorComponent>().InstancePerLifetimeScope();

			// Moon sticky ids come first, followed by jackpot sticky ids. Together they go with 26
			// into the reels modifier, while the second modifier slot is filled by
			// `NullResponseModifier`.
			builder.Register(c => new Game137NetApiProviderFactory(
				new Slot137ResponseReelsModifier((Slot137Constants.MoonStickyIconsIds.Concat(Slot137Constants.JackpotStickyIconsIds)).ToList(), 26),
				new NullResponseModifier())).As<IProviderFactory>().InstancePerLifetimeScope();

			// Only icon id 1 is passed, together with the "anim" and "anticipation" names.
			builder.Register(c => new LandedIconComponent(new List<int> { 1 }, "anim", new[] { "anticipation" }))
				.InstancePerLifetimeScope();

			builder.Register(c => new ParametricLandingAnimationComponent<ParametricLandingAnimator>(0.GetArray(), false, 3, new[] { 0, 1, 1, 1, 0 }, new[] { 1 }))
				.As<ILandingAnimator>()
				.InstancePerLifetimeScope();
			builder.RegisterType<CompositeLandingAnimatorComponent>().InstancePerLifetimeScope();

			builder.RegisterType<Slot137FooterEventSenderComponent>().As<FooterEventSenderComponent>().InstancePerLifetimeScope();

			// Resolving the concrete `Slot137AnimReelEngineComponent` works because it is
			// registered `AsSelf` below. The array collects every `ILandingAnimator` registration
			// the container holds.
			builder.Register(c => new Slot137RegularSpinAnimationComponent(c.Resolve<Slot137AnimReelEngineComponent>(),
				c.Resolve<ILandingAnimator[]>())).As<RegularSpinAnimationComponent>().InstancePerLifetimeScope();

			// The counter panel arrives via its interface and the sounds via the concrete type.
			// Both registrations expose these services on the same registration, so this component
			// shares those instances with everything else in the scope.
			builder.Register(c => new Slot137FreeSpinsAnimationComponent(c.Resolve<Slot137AnimReelEngineComponent>(),
				c.Resolve<ILandingAnimator[]>(), c.Resolve<ISlot137Config>(), c.Resolve<IRespinHelper>(), c.Resolve<ISlot137RespinCounterPanel>(), c.Resolve<Slot137RespinSoundsComponent>(),
				4, 0)).As<FreeSpinAnimationComponent>().InstancePerLifetimeScope();

			builder.Register(c => new Slot137ScatterAnimationComponent(c.Resolve<Slot137AnimReelEngineComponent>(),
				c.Resolve<ILandingAnimator[]>())).As<ScatterAnimationComponent>().InstancePerLifetimeScope();

			builder.RegisterType<RespinExperienceComponent>().As<ExperienceComponent>().InstancePerLifetimeScope();

			builder.RegisterType<SlotCenteringComponentLayout>().As<SlotCenteringComponent>().InstancePerLifetimeScope();

			builder.RegisterType<TotalWinAnimationComponent>().InstancePerLifetimeScope();
			// `RespinCounterUpdateDelay` is read from the scope's config once, when the panel is
			// created. Registering both the concrete type and the interface on one registration
			// gives both the same instance.
			builder.Register(c => new Slot137RespinCounterPanelComponent(new Slot137RespinCounterNameConvention(),
					c.Resolve<ISlot137Config>().RespinCounterUpdateDelay)).As<Slot137RespinCounterPanelComponent>().As<ISlot137RespinCounterPanel>()
				.InstancePerLifetimeScope();
			builder.RegisterType<Slot137JackpotComponent>().InstancePerLifetimeScope();

			builder.Register(c => new Slot137JackpotTooltipComponent(c.Resolve<IDenominationHelper>())).InstancePerLifetimeScope();
			// One registration for the interface and the concrete type, so
			// `ISlot137RespinSoundsProvider` and `Slot137RespinSoundsComponent` share an instance.
			builder.RegisterType<Slot137RespinSoundsComponent>().As<ISlot137RespinSoundsProvider>().AsSelf().InstancePerLifetimeScope();
			builder.RegisterType<Slot137RespinHelper>().InstancePerLifetimeScope();
			builder.RegisterType<Slot137SoundComponent>().InstancePerLifetimeScope();
			builder.RegisterType<Slot137DenominationHelper>().As<IDenominationHelper>().InstancePerLifetimeScope();
			// Both the interface and the concrete type map to this one per-scope engine, which the
			// three animation components above resolve.
			builder.Register(c => new Slot137AnimReelEngineComponent(4, 0)).As<ISlot137AnimReelEngine>().AsSelf().InstancePerLifetimeScope();
			// Receives the same landing animator instances as the spin animation components in
			// this scope.
			builder.Register(c => new AfterStopDelayComponent(c.Resolve<ILandingAnimator[]>())).InstancePerLifetimeScope();

			// Receives an empty list first, then the moon-plus-jackpot sticky id array.
			builder.Register(c => new Slot137StickyIconsDrawOrderComponent(new List<int>(), (Slot137Constants.MoonStickyIconsIds.Concat(Slot137Constants.JackpotStickyIconsIds)).ToArray()))
				.InstancePerLifetimeScope();
			// Each of these lambdas builds its own list or array from the two id sets when
			// resolved. Here the combined list comes with 42, 43, 0 and {0, 4}.
			builder.Register(c => new Slot137StickyIconComponent((Slot137Constants.MoonStickyIconsIds.Concat(Slot137Constants.JackpotStickyIconsIds)).ToList(),
					42, 43, 0, new[] {0, 4}))
				.InstancePerLifetimeScope();
			// Only moon sticky ids are passed here, not the jackpot ones.
			builder.Register(c => new Slot137IconsCashComponent(new Slot137IconsValueProvider(),
					Slot137Constants.MoonStickyIconsIds,
					new[] {0, 4}))
				.InstancePerLifetimeScope();
			builder.RegisterType<Slot137FreeSpinBackgroundComponent>().InstancePerLifetimeScope();
			// The `TypedParameter` supplies 4 to any int constructor parameter of
			// `MultiEngineDefaultReelEngineComponent`.
			builder.RegisterType<MultiEngineDefaultReelEngineComponent>().WithParameter(new TypedParameter(typeof(int), 4)).InstancePerLifetimeScope();
		}
	}
}
