/*
 * Builds the Slot150 machine's container on top of the multi-engine base module, reusing many
 * Slot118 classes alongside Slot150 jackpot, mini-slot, reel, sound and animation components. The
 * custom config is loaded once per scope for MachineId and then read by the landing animator
 * registrations. The jackpot component, mini-slot animator, footer and game zone manager are
 * resolved from the same scope and handed into the hand-built switcher, win manager and reel
 * engine, so all of them share those instances. Resolving the reel engine therefore pulls in the
 * switcher, which in turn needs the jackpot and animator components.
 */
using Autofac;
using TelmeRia.Shared;
using TelmeRia.Shared.BootstrapperModules;
using TelmeRia.Shared.Popups;
using TelmeRia.Shared.Popups.MegaWin;
using TelmeRia.Shared.Popups.Paytable;
using TelmeRia.Shared.Popups.PopupHistory;
using TelmeRia.Shared.Popups.WinPopupCustomization;
using TelmeRia.Shared.Slot.Components.InfoTooltip;
using TelmeRia.Shared.Slot.Config;
using TelmeRia.Shared.Slot.EnvironmentComponents;
using TelmeRia.Shared.Slot.FreeSpinsLogic.End.Popups.Components;
using TelmeRia.Shared.Slot.FreeSpinsLogic.End.Popups.Configuration;
using TelmeRia.Shared.Slot.FreeSpinsLogic.End.Popups.Controllers;
using TelmeRia.Shared.Slot.SlotEventSenders;
using TelmeRia.Slot.Actions.Lines.Animations;
using TelmeRia.Slot.CheatArea;
using TelmeRia.Slot.Components;
using TelmeRia.Slot.Components.LandingAnimator;
using TelmeRia.Slot.EnvironmentComponents;
using TelmeRia.PririTix;
using TelmeRia.Slot.Footer;
using TelmeRia.Slot.MultiEngine;
using TelmeRia.Slot.PopupsLogic.Generic;
using TelmeRia.Slot.PopupsLogic.Generic.Controllers;
using TelmeRia.Slot.PopupsLogic.Generic.PopupComponents;
using TelmeRia.Slot.PopupsLogic.OutOfCoins;
using TelmeRia.Slot.SlotCommon;
using TelmeRia.Slot.SlotCommon.Slot150;
using TelmeRia.Slot.Slot.Slot118;
using TelmeRia.Slot.Slot.Slot150;
using TelmeRia.Slot.Slot.Slot8;
using TelmeRia.Shared.Slot.FreeSpinsLogic.End.Popups.PopupActivation;
using TelmeRia.Shared.Popups.NextMachine;
using TelmeRia.Slot.Actions.ExpandableWilds;
using Slots.Common.Utils;
using ContentSystem.Keys;
using TelmeRia.Shared.OutOfcoins;
using Monosyne;
using System.Linq;

namespace TelmeRia.Slot.BootstrapperModules
{
    public class Slot150BuilderModule : MultiEngineComponentsBuilderModule
    {
        /// <summary>
        /// Virtual so a derived module can load another machine's config through the same
        /// registrations. It is read only when the config lambda runs at resolve time.
        /// </summary>
        protected virtual int MachineId
        {
            get { return 150; }
        }

        protected override void Load(ContainerBuilder builder)
        {
            base.Load(builder);

            builder.RegisterType<Slot118GameZoneManager>().AsSelf().InstancePerLifetimeScope();
            // LoadCustomConfig runs the first time the config is resolved in a scope. That single
            // Slot118Config instance then answers requests for both Slot118Config and
            // ICustomGameConfig.
            builder.Register(c => c.Resolve<ISlotConfigManager>().LoadCustomConfig<Slot118Config>(MachineId)).AsSelf().As<Slot118Config>().As<ICustomGameConfig>().InstancePerLifetimeScope();
            // TypedParameter supplies false to the constructor's bool parameter, which the
            // container would not fill on its own.
            builder.RegisterType<StateMachineStartBonusComponent>().WithParameter(TypedParameter.From(false)).As<StartBonusComponent>().InstancePerLifetimeScope();
            // One footer instance per scope serves three service types. The win manager below and
            // any FooterComponent or FooterWithTotalWinComponent consumer therefore share it.
            builder.RegisterType<Slot118FooterComponent>().AsSelf().As<FooterWithTotalWinComponent>().As<FooterComponent>().InstancePerLifetimeScope();
            // TypedParameter passes 0 to the constructor's int parameter.
            builder.RegisterType<MultiEngineReelsTouchAreaComponent>().As<ReelsTouchAreaComponent>().WithParameter(TypedParameter.From(0)).InstancePerLifetimeScope();
            // MixedAnticipationIcons holds groups of icons, and SelectMany flattens them into one
            // array, so groups {a, b} and {c} become {a, b, c}. The two strings are passed as
            // given.
            builder.Register(c => new LandedIconComponent(c.Resolve<Slot118Config>().MixedAnticipationIcons.SelectMany(item => item).ToArray(), "anim", "anticipation")).InstancePerLifetimeScope();
            // Two ILandingAnimator registrations use groups 1 and 2 of MixedAnticipationIcons, so
            // the config needs at least three groups or resolution fails. Resolving
            // IEnumerable<ILandingAnimator> returns both, while resolving a single
            // ILandingAnimator returns the later one.
            builder.Register(c => new BaseLandingAnimationComponent<ConditionalLandingAnimator>(0.GetArray(), false, c.Resolve<Slot118Config>().MixedAnticipationIcons[1])).As<ILandingAnimator>().InstancePerLifetimeScope();
            builder.Register(c => new BaseLandingAnimationComponent<ConditionalLandingAnimator>(0.GetArray(), false, c.Resolve<Slot118Config>().MixedAnticipationIcons[2])).As<ILandingAnimator>().InstancePerLifetimeScope();
            builder.RegisterType<CompositeLandingAnimatorComponent>().InstancePerLifetimeScope();
            builder.RegisterType<Slot150JackpotComponent>().InstancePerLifetimeScope();
            builder.RegisterType<Slot150MiniSlotAnimatorComponent>().InstancePerLifetimeScope();
            // The switcher receives this scope's jackpot and mini-slot animator instances rather
            // than new ones.
            builder.Register(c => new Slot150MiniSlotsSwitcher(c.Resolve<Slot150JackpotComponent>(), c.Resolve<Slot150MiniSlotAnimatorComponent>())).InstancePerLifetimeScope();
            // Shares the jackpot component used by the switcher and the footer registered above.
            // The jackpot icon ids come from Slot150Constants.
            builder.Register(c => new Slot118MiniSlotWinManager(c.Resolve<Slot150JackpotComponent>(), c.Resolve<Slot118FooterComponent>(), Slot150Constants.JackpotIcons)).InstancePerLifetimeScope();
            // The logo anticipation helper is created with new, so each reel engine instance has
            // its own helper. The switcher and game zone manager come from the scope.
            builder.Register(c => new Slot150ReelEngineComponent(c.Resolve<Slot150MiniSlotsSwitcher>(), new Slot118LogoAnticipationHelper(), c.Resolve<Slot118GameZoneManager>())).As<ReelEngineComponentBase>().InstancePerLifetimeScope();
            builder.RegisterType<Slot150FreeSpinsBgSoundComponent>().InstancePerLifetimeScope();
            builder.RegisterType<AdditionalFreeSpinsBgComponent>().InstancePerLifetimeScope();
            builder.RegisterType<Slot118ReelSoundModelComponent>().InstancePerLifetimeScope();
            builder.RegisterType<RandomSlotSoundsComponent>().InstancePerLifetimeScope();
            builder.RegisterType<Slot118TotalWinAnimationComponent>().InstancePerLifetimeScope();
            builder.RegisterType<Slot150DeinitSlotVideosComponent>().InstancePerLifetimeScope();
            builder.RegisterType<InfoTooltipComponent>().InstancePerLifetimeScope();
            builder.RegisterType<Slot150HideSlotComponent>().InstancePerLifetimeScope();
            builder.RegisterType<WelcomeSoundComponent>().InstancePerLifetimeScope();
            builder.Register(c => new ScaleComponent(new Vector2D(-46, -17), new Vector2D(1.13f, 1.13f))).InstancePerLifetimeScope();
            builder.RegisterType<Slot118GameStateMachineLogicComponentListener>().As<SpinGameLogicComponentListener>().InstancePerLifetimeScope();
            // Created through PostConstructionFactory rather than by the container's constructor
            // selection, then exposed as IGraphicsSlotParams.
            builder.Register(c => PostConstructionFactory.Create<Slot150SlotParams>()).As<IGraphicsSlotParams>().InstancePerLifetimeScope();
            builder.RegisterType<Slot150IconEnumeratorComponent>().As<IconEnumeratorComponent>().InstancePerLifetimeScope();
            builder.RegisterType<IconModelComponentWithoutRecreation>().As<DefaultIconModelComponent>().InstancePerLifetimeScope();
            // Slot118 state machine logic becomes this machine's BaseGameLogicComponent, next to
            // the Slot118 listener registered as SpinGameLogicComponentListener.
            builder.RegisterType<Slot118GameStateMachineComponent>().As<BaseGameLogicComponent>().InstancePerLifetimeScope();
            builder.RegisterType<RespinExperienceComponent>().As<ExperienceComponent>().InstancePerLifetimeScope();
            builder.RegisterType<Slot150FooterEventSenderComponent>().As<FooterEventSenderComponent>().InstancePerLifetimeScope();
            builder.RegisterType<PopupEventSenderComponent>().InstancePerLifetimeScope();
            builder.RegisterType<Slot118BonusAnimationComponent>().As<BonusAnimationComponent>().InstancePerLifetimeScope();
            builder.RegisterType<Slot150ScatterAnimationComponent>().As<ScatterAnimationComponent>().InstancePerLifetimeScope();
            builder.RegisterType<Slot150RegularSpinAnimationComponent>().As<RegularSpinAnimationComponent>().InstancePerLifetimeScope();
            builder.RegisterType<Slot150FreeSpinsAnimationComponent>().As<FreeSpinAnimationComponent>().InstancePerLifetimeScope();
        }
    }
}
