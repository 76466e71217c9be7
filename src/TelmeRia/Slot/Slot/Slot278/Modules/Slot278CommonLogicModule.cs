/*
 * Registers the core gameplay services of slot 278 for one machine: spin requests, bet manager,
 * cash icons, reel engine with its offset calculator, footer, conditions, icon model and
 * enumerator, background, slot and mode switching, companion, sounds and network providers. The
 * machine id passed to the constructor goes to the spin requestor and the bet manager. Several
 * components read icon ids, reel height and engine index from ISlot278Config, which the
 * configuration module registers. Every registration is one instance per lifetime scope, and a
 * registration exposing both an interface and its concrete type shares that one instance between
 * them.
 */
using Autofac;
using TelmeRia.Core.BaseGame.GameStateMachine;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Shared.Managers;
using TelmeRia.Shared.Slot.Components;
using TelmeRia.Shared.Slot.EnvironmentComponents;
using TelmeRia.Shared.Slot.EnvironmentComponents.Decorators;
using TelmeRia.Shared.Slot.SlotCommon.GameStateMachine.SpinRequestor;
using TelmeRia.Shared.Slot.SoundsComponents;
using TelmeRia.Slot.Components;
using TelmeRia.Slot.EnvironmentComponents;
using TelmeRia.Slot.ExtraWinsComponents;
using TelmeRia.Slot.Footer;
using TelmeRia.Slot.MultiEngine;
using TelmeRia.Slot.MultiEngine.SlotSwitch;
using TelmeRia.Slot.Slot.Slot137;
using TelmeRia.Slot.Slot.Slot242.CashIcons;
using TelmeRia.Slot.Slot.Slot256;
using TelmeRia.Slot.Slot.Slot278.Background;
using TelmeRia.Slot.Slot.Slot278.Companion;
using TelmeRia.Slot.Slot.Slot278.Conditions;
using TelmeRia.Slot.Slot.Slot278.Configuration;
using TelmeRia.Slot.Slot.Slot278.Footer;
using TelmeRia.Slot.Slot.Slot278.Icons;
using TelmeRia.Slot.Slot.Slot278.NetApi;
using TelmeRia.Slot.Slot.Slot278.ReelEngine;
using TelmeRia.Slot.Slot.Slot278.SlotSwitcher;
using TelmeRia.Slot.SlotCommon;
using System.Linq;
using TelmeRia.Shared.Slot.Components.InfoTooltip;

namespace TelmeRia.Slot.Slot.Slot278.Modules
{
    public class Slot278CommonLogicModule : Autofac.Module
    {
        /// <summary>
        /// Injected through TypedParameter, which fills every int constructor parameter of the
        /// receiving type.
        /// </summary>
        private readonly int _machineId;

        public Slot278CommonLogicModule(int machineId)
        {
            _machineId = machineId;
        }
        
        protected override void Load(ContainerBuilder builder)
        {
            builder.RegisterType<SpinRequestor>()
                .WithParameter(TypedParameter.From(_machineId))
                .As<ISpinRequestor<Core.ReelNetAPI.SpinResponse>>()
                .InstancePerLifetimeScope();
            
            // Autofac applies decorators in registration order, so a resolved requestor is
            // MultiEngineDecoratorSpinRequestor wrapping ModifiableDecoratorSpinRequestor wrapping
            // SpinRequestor. Swapping these two lines swaps the nesting.
            builder.RegisterDecorator<ModifiableDecoratorSpinRequestor, ISpinRequestor<Core.ReelNetAPI.SpinResponse>>();
            builder.RegisterDecorator<MultiEngineDecoratorSpinRequestor, ISpinRequestor<Core.ReelNetAPI.SpinResponse>>();
            
            builder.RegisterType<StaticLinesBetManager>()
                .WithParameter(TypedParameter.From(_machineId))
                .As<GameFeatureManager>()
                .InstancePerLifetimeScope();
            
            builder.RegisterType<Slot242IconsValueProvider>()
                .As<ICashIconsController>()
                .InstancePerLifetimeScope();

            // ToArray copies the configured cash icon ids into a new array at construction time.
            // The engine index here is read from SlotSwitcherConfig.
            builder.Register(c => new Slot137IconsCashComponent(
                c.Resolve<ICashIconsController>(),
                c.Resolve<ISlot278Config>().CashIconsConfig.CashIconIds.ToArray(),
                c.Resolve<ISlot278Config>().SlotSwitcherConfig.RegularEngineIndex))
                .As<CashIconsComponent>()
                .InstancePerLifetimeScope();

            builder.RegisterType<Slot278ReelEngineOffsetCalculator>().As<Shared.Slot.ReelEngineInfra.IRhombusReelEngineOffsetCalculator>().InstancePerLifetimeScope();
            
            // Built by hand so the reel height and engine index come directly from the config. The
            // offset calculator is the Slot278 one registered just above.
            builder.Register(c => new Slot278ReelEngineComponent(
                c.Resolve<Monosyne.Game>(),
                c.Resolve<IMultiEngineIconRenderObjects>(),
                c.Resolve<IMultiIconModel>(),
                c.Resolve<IMultiReelsConfigs>(),
                c.Resolve<IMultiEngineIconEnumerators>(),
                c.Resolve<Shared.Slot.ReelEngineInfra.IRhombusReelEngineOffsetCalculator>(),
                c.Resolve<ISlot278Config>().RegularEngineReelsHeight,
                c.Resolve<ISlot278Config>().RegularEngineIndex))
                .As<ReelEngineComponentBase>()
                .InstancePerLifetimeScope();
            
            builder.RegisterType<FooterWithTotalWinComponent<Slot278Footer>>()
                .As<FooterComponent>()
                .InstancePerLifetimeScope();
            
            builder.RegisterType<Slot278ConditionRegistrar>()
                .As<Core.Conditions.IConditionRegistrar>()
                .InstancePerLifetimeScope();
            
            builder.RegisterType<IconModelComponentWithoutRecreation>()
                .As<DefaultIconModelComponent>()
                .InstancePerLifetimeScope();
            
            // Registered only as itself, with its int constructor parameter fixed to 0.
            builder.RegisterType<MultiEngineDefaultReelEngineComponent>()
                .WithParameter(TypedParameter.From(0))
                .InstancePerLifetimeScope();
            
            builder.RegisterType<Slot278BackgroundController>()
                .InstancePerLifetimeScope();
            
            // A single registration covers both the interface and the concrete type, so consumers
            // of either get the same switcher within a scope.
            builder.RegisterType<Slot278SlotSwitcher>()
                .As<ISlotSwitcher>()
                .AsSelf()
                .InstancePerLifetimeScope();
            
            builder.RegisterType<Slot278ModeSwitcherComponent>()
                .InstancePerLifetimeScope();
            
            builder.RegisterType<SlotCenteringComponentLayout>()
                .As<SlotCenteringComponent>()
                .InstancePerLifetimeScope();
            
            // The string is supplied by type, so it fills the component's string constructor
            // parameter.
            builder.RegisterType<InfoTooltipComponent>()
                .WithParameter(TypedParameter.From("info_button"))
                .InstancePerLifetimeScope();
            
            builder.RegisterType<Slot278CompanionController>()
                .As<ISlot278CompanionController>()
                .AsSelf()
                .InstancePerLifetimeScope();
            
            // Sound names are passed positionally; the first two arguments are identical.
            builder.Register(c => new Slot137SoundComponent(
                    "free_spins_bg",
                    "free_spins_bg",
                    "respin_background")).
                InstancePerLifetimeScope();
            
            builder.RegisterType<Slot278IconEnumeratorComponent>()
                .As<IconEnumeratorComponent>()
                .InstancePerLifetimeScope();
            
            builder.RegisterType<FreeDoubleXpStmComponent>()
                .InstancePerLifetimeScope();
            
            builder.RegisterType<Slot256FooterEventSenderComponent>()
                .As<Shared.Slot.SlotEventSenders.FooterEventSenderComponent>()
                .InstancePerLifetimeScope();
            
            // Supplies this slot's provider registrar, which swaps in the Slot278 start-game
            // response conversion.
            builder.RegisterType<Slot278ProviderRegistrar>()
                .As<ReelNetAPI.IProviderRegistrar>()
                .InstancePerLifetimeScope();

            builder.RegisterType<ConditionalRandomSlotSoundComponent>().As<RandomSlotSoundsComponent>()
                .InstancePerLifetimeScope();
        }
    }
}
