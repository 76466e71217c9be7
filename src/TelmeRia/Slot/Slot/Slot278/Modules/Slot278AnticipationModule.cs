/*
 * Sets up slot 278's anticipation in Autofac on top of the shared AnticipationModule. Two
 * calculators are registered under distinct names. Each is paired with its own
 * AnticipationController: scatter icon ids go with the one-per-reel calculator, and respin scatter
 * ids go with the continuous calculator. Both controllers are then gathered under one shared name
 * into a CompositeAnticipationController. Every registration is one instance per lifetime scope,
 * so all controllers built in a scope share the same calculator and provider instances.
 */
using Autofac;
using Autofac.Core;
using TelmeRia.Shared.BootstrapperModules;
using TelmeRia.Shared.Slot.Anticipation;
using TelmeRia.Shared.Slot.Anticipation.Calculator;
using TelmeRia.Shared.Slot.Anticipation.Config;
using TelmeRia.Shared.Slot.Anticipation.ReelAnticipator;
using TelmeRia.Slot.Slot.Slot278.Anticipation;
using TelmeRia.Slot.Slot.Slot278.Configuration;
using System.Collections.Generic;

namespace TelmeRia.Slot.Slot.Slot278.Modules
{
    public class Slot278AnticipationModule : Autofac.Module
    {
        /// <summary>
        /// The inner controllers deliberately share one name, so a single named collection resolve
        /// returns both of them.
        /// </summary>
        private const string InnerControllers = nameof(InnerControllers);
        private const string ScatterCalculator = nameof(ScatterCalculator);
        private const string RespinCalculator = nameof(RespinCalculator);
        
        protected override void Load(ContainerBuilder builder)
        {
            builder.RegisterModule<AnticipationModule>();

            // Each calculator is also exposed unnamed as IAnticipatorCalculator. With two such
            // registrations, a plain resolve gets the later one (ContinuousCalculator), so code
            // needing a specific calculator must ask by name.
            builder.RegisterType<OnePerReelCalculator>()
                .As<IAnticipatorCalculator>()
                .Named<IAnticipatorCalculator>(ScatterCalculator)
                .InstancePerLifetimeScope();
            
            builder.RegisterType<ContinuousCalculator>()
                .As<IAnticipatorCalculator>()
                .Named<IAnticipatorCalculator>(RespinCalculator)
                .InstancePerLifetimeScope();

            builder.RegisterType<Slot278ReelAnticipatorFactory>()
                .As<IReelAnticipatorFactory>()
                .WithParameter(ResolvedParameter.ForNamed<Core.Sounds.IReelSoundModel>("RegularSounds"))
                .InstancePerLifetimeScope();
            
            // A plain IAnticipationController resolve returns the last registration, the
            // composite, so the composite must stay below these two inner controllers.
            builder.Register(c => new AnticipationController(
                    c.Resolve<ISlot278Config>().ScatterIconIds,
                    c.ResolveKeyed<IAnticipatorCalculator>(ScatterCalculator),
                    c.Resolve<IAnticipationProvider>()))
                .Named<IAnticipationController>(InnerControllers)
                .As<IAnticipationController>()
                .InstancePerLifetimeScope();
            
            builder.Register(c => new AnticipationController(
                    c.Resolve<ISlot278Config>().ScatterRespinIds,
                    c.ResolveKeyed<IAnticipatorCalculator>(RespinCalculator),
                    c.Resolve<IAnticipationProvider>()))
                .Named<IAnticipationController>(InnerControllers)
                .As<IAnticipationController>()
                .InstancePerLifetimeScope();

            // The named collection resolve yields both inner controllers in registration order,
            // scatter first and then respin.
            builder.Register(c => new CompositeAnticipationController(
                    c.ResolveNamed<IList<IAnticipationController>>(InnerControllers),
                    c.Resolve<IAnticipationProvider>()))
                .As<IAnticipationController>()
                .InstancePerLifetimeScope();
        }
    }
}
