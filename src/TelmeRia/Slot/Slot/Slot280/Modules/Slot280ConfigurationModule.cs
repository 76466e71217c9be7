/*
 * Registers the Slot280 configuration services with Autofac, each shared within one lifetime
 * scope. Load first exposes the four per-slot icon configs by reading them off the resolved
 * Slot280Config. It then registers the configurator, the three mode holders, the configuration
 * provider, the reel copier pieces and the slot 3 helper as their own concrete types. Finally it
 * calls RegisterConfigurations to add the mode configurations under one shared interface.
 * Registration order inside Load changes nothing that is built, except among the
 * ISlot280SlotConfiguration entries, whose order Autofac keeps.
 */
namespace TelmeRia.Slot.Slot.Slot280.Modules
{
    using Autofac;
    using Config.Icons.Slot1;
    using Config.Icons.Slot2;
    using Config.Icons.Slot3;
    using Config.Icons.Slot4;
    using ReelCopier;
    using SlotConfiguration;
    using SlotConfiguration.Configurations;
    using SlotConfiguration.Configurations.BaseGame;
    using SlotConfiguration.Configurations.FreeSpins;
    using SlotConfiguration.Configurations.Helpers;
    using SlotConfiguration.Configurations.ReSpins;
    using SlotSwitcher.SlotModes.ModeHolders;

    public class Slot280ConfigurationModule : Module
    {
        protected override void Load(ContainerBuilder builder)
        {
            // Each icon interface comes from a lambda rather than a type. Resolving it resolves
            // Slot280Config and returns the matching Icons member. Because the result is cached
            // per lifetime scope, the member is read once per scope, and a later change to what
            // Icons.Slot1 refers to is not seen in that scope.
            builder
                .Register<ISlot280Slot1IconsConfig>((c) => c.Resolve<Config.Slot280Config>().Icons.Slot1)
                .InstancePerLifetimeScope();

            builder
                .Register<ISlot280Slot2IconsConfig>((c) => c.Resolve<Config.Slot280Config>().Icons.Slot2)
                .InstancePerLifetimeScope();

            builder
                .Register<ISlot280Slot3IconsConfig>((c) => c.Resolve<Config.Slot280Config>().Icons.Slot3)
                .InstancePerLifetimeScope();

            builder
                .Register<ISlot280Slot4IconsConfig>((c) => c.Resolve<Config.Slot280Config>().Icons.Slot4)
                .InstancePerLifetimeScope();

            // With no As clause, these types can only be resolved by their concrete class, not by
            // any interface they implement.
            builder
                .RegisterType<Slot280SlotConfigurator>()
                .InstancePerLifetimeScope();

            builder
                .RegisterType<Slot280BaseGameModeHolder>()
                .InstancePerLifetimeScope();

            builder
                .RegisterType<Slot280FreeSpinsModeHolder>()
                .InstancePerLifetimeScope();

            builder
                .RegisterType<Slot280ReSpinsModeHolder>()
                .InstancePerLifetimeScope();

            builder
                .RegisterType<Slot280SlotConfigurationProvider>()
                .InstancePerLifetimeScope();

            builder
                .RegisterType<Slot280ReelCopier>()
                .InstancePerLifetimeScope();

            builder
                .RegisterType<Slot280Slot3Helper>()
                .InstancePerLifetimeScope();

            builder
                .RegisterType<Slot280ReelCopierFactory>()
                .InstancePerLifetimeScope();

            RegisterConfigurations(builder);
        }

        /// <summary>
        /// Registers fourteen configurations, all under ISlot280SlotConfiguration: one mixed and
        /// four numbered base game modes, four free spins modes, and five respins entries including
        /// a giant reel variant. Resolving IEnumerable&lt;ISlot280SlotConfiguration&gt; yields all
        /// fourteen in this order. Resolving a single ISlot280SlotConfiguration yields the last one
        /// registered, Slot280ReSpinsMode4Configuration. Adding or reordering entries here
        /// therefore changes both results.
        /// </summary>
        private void RegisterConfigurations(ContainerBuilder builder)
        {
            builder
                .RegisterType<Slot280BaseGameMixedModeConfiguration>()
                .As<ISlot280SlotConfiguration>()
                .InstancePerLifetimeScope();

            builder
                .RegisterType<Slot280BaseGameMode1Configuration>()
                .As<ISlot280SlotConfiguration>()
                .InstancePerLifetimeScope();

            builder
                .RegisterType<Slot280BaseGameMode2Configuration>()
                .As<ISlot280SlotConfiguration>()
                .InstancePerLifetimeScope();

            builder
                .RegisterType<Slot280BaseGameMode3Configuration>()
                .As<ISlot280SlotConfiguration>()
                .InstancePerLifetimeScope();

            builder
                .RegisterType<Slot280BaseGameMode4Configuration>()
                .As<ISlot280SlotConfiguration>()
                .InstancePerLifetimeScope();

            builder
                .RegisterType<Slot280FreeSpinsMode1Configuration>()
                .As<ISlot280SlotConfiguration>()
                .InstancePerLifetimeScope();

            builder
                .RegisterType<Slot280FreeSpinsMode2Configuration>()
                .As<ISlot280SlotConfiguration>()
                .InstancePerLifetimeScope();

            builder
                .RegisterType<Slot280FreeSpinsMode3Configuration>()
                .As<ISlot280SlotConfiguration>()
                .InstancePerLifetimeScope();

            builder
                .RegisterType<Slot280FreeSpinsMode4Configuration>()
                .As<ISlot280SlotConfiguration>()
                .InstancePerLifetimeScope();

            builder
                .RegisterType<Slot280ReSpinsMode1Configuration>()
                .As<ISlot280SlotConfiguration>()
                .InstancePerLifetimeScope();

            builder
                .RegisterType<Slot280ReSpinsMode2Configuration>()
                .As<ISlot280SlotConfiguration>()
                .InstancePerLifetimeScope();

            // The giant reel variant is its own registration and does not replace
            // Slot280ReSpinsMode2Configuration, so both appear in the collection.
            builder
                .RegisterType<Slot280ReSpinsMode2GiantReelConfiguration>()
                .As<ISlot280SlotConfiguration>()
                .InstancePerLifetimeScope();

            builder
                .RegisterType<Slot280ReSpinsMode3Configuration>()
                .As<ISlot280SlotConfiguration>()
                .InstancePerLifetimeScope();

            builder
                .RegisterType<Slot280ReSpinsMode4Configuration>()
                .As<ISlot280SlotConfiguration>()
                .InstancePerLifetimeScope();
        }
    }
}
