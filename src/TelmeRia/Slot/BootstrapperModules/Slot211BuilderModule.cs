/*
 * Configures the Autofac registrations for machine 211 on top of the shared multi-engine module.
 * It adds the generic state machine modules for SpinResponse and loads the machine's custom config
 * once per lifetime scope. It then registers footer, reel engine, animation, jackpot, sound and
 * landing components, most of them one per lifetime scope. Several factory lambdas read the scoped
 * Slot211Config, so they all share one config instance. Landing behaviour is split across several
 * ILandingAnimator registrations that take icon ids from that config.
 */
using System.Collections.Generic;
using System.Linq;
using Autofac;
using TelmeRia.Core.BaseGame.GameStateMachine;
using TelmeRia.Core.BaseGame.GenericStateMachine;
using TelmeRia.Core.Conditions;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Shared;
using TelmeRia.Shared.BootstrapperModules;
using TelmeRia.Shared.BootstrapperModules.GameStateMachine;
using TelmeRia.Shared.Managers;
using TelmeRia.Shared.Slot.EnvironmentComponents;
using TelmeRia.Shared.Slot.EnvironmentComponents.Decorators;
using TelmeRia.Shared.Slot.MultiEngine;
using TelmeRia.Shared.Slot.SlotCommon.GameStateMachine;
using TelmeRia.Shared.Slot.SlotCommon.GameStateMachine.SpinRequestor;
using TelmeRia.Shared.Slot.SlotEventSenders;
using TelmeRia.Slot.Actions.Lines.Animations;
using TelmeRia.Slot.Components;
using TelmeRia.Slot.Components.LandingAnimator;
using TelmeRia.Slot.EnvironmentComponents;
using TelmeRia.Slot.Footer;
using TelmeRia.Slot.MultiEngine;
using TelmeRia.Slot.Slot.Slot142.Animations;
using TelmeRia.Slot.Slot.Slot203;
using TelmeRia.Slot.Slot.Slot211;
using TelmeRia.Slot.Slot.Slot211.Animations;
using TelmeRia.Slot.Slot.Slot211.Conditions;
using TelmeRia.Slot.Slot.Slot211.StateMachine;
using TelmeRia.Slot.SlotCommon;
using TelmeRia.Slot.SlotCommon.Slot211;
using Monosyne.Utils;
using TelmeRia.Shared.Slot.SoundsComponents;
using TelmeRia.Slot.Slot.Slot211.ChangeBet;
using TelmeRia.PririTix;
using TelmeRia.Slot.Scene;
using Slots.Common.StagesBase;

namespace TelmeRia.Slot.BootstrapperModules
{
	public class Slot211BuilderModule : MultiEngineComponentsBuilderModule
	{
		/// <summary>
		/// Virtual so a derived module can reuse these registrations for another machine; the value
		/// drives both the config load and the spin requestor.
		/// </summary>
		protected virtual int MachineId => 211;

		protected override void Load(ContainerBuilder builder)
		{
			// Called first so that registrations below become the default for any service the base
			// module also registers, since Autofac resolves a single service to its last
			// registration.
			base.Load(builder);

			builder.RegisterModule(new GenericGameStateMachineModule<SpinResponse>());
			builder.RegisterModule(new ExtraWinStateBehaviorModule<SpinResponse>());

			// Loads the custom config by machine id; with InstancePerLifetimeScope the load
			// happens once per scope and the jackpot and landing registrations below share that
			// instance.
			builder.Register(c => c.Resolve<ISlotConfigManager>().LoadCustomConfig<Slot211Config>(MachineId))
				.As<Slot211Config>().InstancePerLifetimeScope();

			builder.Register(c => PostConstructionFactory.Create(() => new Slot211SlotParams()))
				.As<IGraphicsSlotParams>().InstancePerLifetimeScope();

			builder.RegisterType<NewGameStateMachineAdapterComponent>().As<BaseGameLogicComponent>().InstancePerLifetimeScope();
			builder.RegisterType<FooterWithChangeBetRequestComponent>().As<FooterComponent>().InstancePerLifetimeScope();
			builder.RegisterType<IconModelComponentWithoutRecreation>().InstancePerLifetimeScope();
			builder.RegisterType<MultiEngineDefaultReelEngineComponent>().InstancePerLifetimeScope();
			builder.RegisterType<TotalWinAnimationComponent>().InstancePerLifetimeScope();
			builder.RegisterType<ConditionalRandomSlotSoundComponent>().InstancePerLifetimeScope();

			builder.Register(c => new StartSlotPopupComponent("start")).InstancePerLifetimeScope();
			// Built by hand to pass the literal true, and exposed only as ReelEngineComponentBase,
			// unlike the default reel engine registered above under its own type.
			builder.Register(c => new MultiEngineReelEngineComponent(true)).As<ReelEngineComponentBase>().InstancePerLifetimeScope();
			builder.Register(c => new ConditionalWelcomeSoundComponent(c.Resolve<IConditionProvider>(), c.Resolve<ISlotSceneProvider>(), "welcom_sound")).InstancePerLifetimeScope();
			builder.RegisterType<Slot211StartBonusComponent>().As<StartBonusComponent>().InstancePerLifetimeScope();

			builder.RegisterType<Slot211GameStateMachineBehavior<SpinResponse>>().As<IStateMachineBehavior>().InstancePerLifetimeScope();

			builder.RegisterType<Slot211RegularSpinAnimationComponent>().As<RegularSpinAnimationComponent>().InstancePerLifetimeScope();
			builder.RegisterType<Slot211BonusAnimationComponent>().As<BonusAnimationComponent>().InstancePerLifetimeScope();
			builder.RegisterType<Slot142ScatterAnimationComponent>().As<ScatterAnimationComponent>().InstancePerLifetimeScope();
			builder.RegisterType<Slot142FreeSpinsAnimationComponent>().As<FreeSpinAnimationComponent>().InstancePerLifetimeScope();
			
			builder.RegisterType<Slot211MultiplierFeatureComponent>().InstancePerLifetimeScope();

			builder.RegisterType<Slot211ConditionRegistrar>().As<IConditionRegistrar>().InstancePerLifetimeScope();

			builder.Register(c =>
				new AlternativeAutoSpinsSoundComponent("free_spins_fs", "reels_spin")).InstancePerLifetimeScope();
			
			builder.Register(c => new Slot203JackpotTooltipComponent("btn_jackpot", "tooltip", false)).InstancePerLifetimeScope();

			// The progressive ids come from constants while the other jackpot settings come from
			// the scoped config.
			builder.Register(c => new Slot211JackpotComponent(Slot211Constants.JackpotProgressiveIds, c.Resolve<Slot211Config>())).InstancePerLifetimeScope();
			
			builder.RegisterType<CompositeLandingAnimatorComponent>().InstancePerLifetimeScope();
			// Builds the id list as icon 1, then the free-spin scatter id, then every expanding
			// icon id; for example a scatter id of 10 and expanding ids [5, 6] give [1, 10, 5, 6].
			builder.Register(c => new LandedIconComponent(new List<int>{1, c.Resolve<Slot211Config>().ExpandingWild.ScatterFSIconId}.Concat(c.Resolve<Slot211Config>().ExpandingWild.ExpandingIconsIds).ToList(), "anim", new[] { "anticipation" })).InstancePerLifetimeScope();
			// Each of the three ILandingAnimator registrations is kept: resolving
			// IEnumerable<ILandingAnimator> yields all of them, while a single resolve returns
			// only the last one.
			builder.Register(c => new Slot211ExpandingWildLandingAnimationComponent(0, true, c.Resolve<Slot211Config>().ExpandingWild.ExpandingIconsIds, c.Resolve<Slot211Config>())).As<ILandingAnimator>().InstancePerLifetimeScope();
			builder.Register(c => new BaseLandingAnimationComponent<ConditionalLandingAnimator>(new int[] { 0 }, false, new[] { c.Resolve<Slot211Config>().ExpandingWild.ScatterFSIconId })).As<ILandingAnimator>().InstancePerLifetimeScope();
			builder.Register(c => new BaseLandingAnimationComponent<ConditionalLandingAnimator>(new int[] { 0 }, false, new[] { 1 })).As<ILandingAnimator>().InstancePerLifetimeScope();

			// Constructed manually so the machine id and the literal -1 can follow the ten
			// resolved services; exposed only as ISpinRequestor<SpinResponse>.
			builder.Register(
					c => new MultiEngineSpinRequestor(
						c.Resolve<ISpinFacadeProvider>(),
						c.Resolve<ICheatAreaProvider>(),
						c.Resolve<IMultiplierDataProvider>(),
						c.Resolve<IBetManagerProvider>(),
						c.Resolve<IStageHolder>(),
						c.Resolve<IMultiEngineResponseHolder>(),
						c.Resolve<IMultiEngineReelMapping>(),
						c.Resolve<IMultiReelEngine>(),
						c.Resolve<IMultiEngineSlotParams>(),
						c.Resolve<IResponseProvider<SpinResponse>>(),
						MachineId,
						-1))
				.As<ISpinRequestor<SpinResponse>>().InstancePerLifetimeScope();

			// No lifetime is set, so each resolve creates a new controller, and ExternallyOwned
			// keeps the container from disposing it.
			builder.RegisterType<ChangeBetPopupController>().ExternallyOwned();
		}
	}
}
