/*
 * Registers the Slot290 feature-bet pieces with Autofac: the indicator controller, a panel
 * controller, the indicator button and six indicator components, each shared once per lifetime
 * scope. It also registers a bet manager that is exposed under several feature-manager service
 * types.
 */
using Autofac;
using TelmeRia.Slot.Components.FeatureBet;
using TelmeRia.Slot.Slot.Slot221.FeatureBet;
using TelmeRia.Slot.Slot.Slot290.FeatureBet.Component;
using TelmeRia.Slot.Slot.Slot273.FeatureBet;
using TelmeRia.Slot.Slot.Slot290.FeatureBet;
using TelmeRia.Shared.Managers;

namespace TelmeRia.Slot.Slot.Slot290.Modules
{
    public class Slot290FeatureBetModule : Module
    {
        protected override void Load(ContainerBuilder builder)
        {
            builder.RegisterType<Slot290FeatureBetIndicatorController>().InstancePerLifetimeScope();
            builder.RegisterType<Slot273FeatureBetPanelController>().InstancePerLifetimeScope();
            // The button is registered only as ISlot290FeatureBetIndicatorButtonListener, so it
            // can be resolved through that interface but not by its concrete type.
            builder.RegisterType<Slot290FeatureBetIndicatorButton>().As<ISlot290FeatureBetIndicatorButtonListener>().InstancePerLifetimeScope();

            builder.RegisterType<Slot290IndicatorInitComponent>().InstancePerLifetimeScope();
            builder.RegisterType<Slot290FeatureBetUpdatedComponent>().InstancePerLifetimeScope();
            builder.RegisterType<Slot290IndicatorPressListenerComponent>().InstancePerLifetimeScope();
            builder.RegisterType<Slot290IndicatorAutoSpinEventsComponent>().InstancePerLifetimeScope();
            builder.RegisterType<Slot290IndicatorButtonListenComponent>().InstancePerLifetimeScope();
            builder.RegisterType<Slot290IndicatorButtonStopListenComponent>().InstancePerLifetimeScope();
            
		// One instance per scope serves all three service types, so consumers asking for
		// FeatureBetFeatureManager or GameFeatureManager share the same manager object.
		builder.RegisterType<Slot221BetManager>().AsSelf().As<FeatureBetFeatureManager>().As<GameFeatureManager>().InstancePerLifetimeScope();
        }
    }
}
