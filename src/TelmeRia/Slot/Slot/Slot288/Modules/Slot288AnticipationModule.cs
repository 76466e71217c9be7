/*
 * Registers the anticipation pipeline with Autofac. A composite controller wraps the inner
 * controllers registered under one shared name, together with an anticipation provider. There are
 * two inner controllers. One watches scatter icons with a one-per-reel calculator for free spins.
 * The other watches non-scatter landing icons with a lines-aware calculator for re-spins. Each
 * calculator gets its own named config. Every registration is per lifetime scope, so within one
 * scope the composite and both inner controllers share a single provider instance.
 */
using Autofac;
using Autofac.Core;
using System.Collections.Generic;
using System.Linq;
using TelmeRia.Slot.Slot.Slot288.Config;
using TelmeRia.Shared.Slot.Anticipation;
using TelmeRia.Shared.Slot.Anticipation.Calculator;
using ReelsEngine;
using TelmeRia.Shared.Slot.Anticipation.ReelAnticipator;
using TelmeRia.Slot.Scene;
using TelmeRia.Slot.Slot.Slot288.Anticipaions;
using TelmeRia.Slot.SlotCommon;
using TelmeRia.Core;
using Slots.Common.Utils;

namespace TelmeRia.Slot.Slot.Slot288.Modules
{
    public class Slot288AnticipationModule : Module
    {
        /// <summary>
        /// Key that ties the inner controller registrations to the keyed list the composite
        /// resolves; a controller registered under any other name would not reach the composite.
        /// </summary>
        private const string InnerControllersAnticipationController = "InnerControllersAnticipationController";
        private const string FreeSpinsAnticipation = "FreeSpinsAnticipation";
        private const string ReSpinsAnticipation = "ReSpinsAnticipation";

        protected override void Load(ContainerBuilder builder)
        {
            base.Load(builder);

            builder.RegisterType<AnticipationComponent>().InstancePerLifetimeScope();

            builder.RegisterType<AnticipationProvider>().As<IAnticipationProvider>().InstancePerLifetimeScope();


            // Resolving the keyed IList gathers every IAnticipationController registered under the
            // shared name, which here means the free-spins and re-spins controllers below.
            builder.Register(c => new CompositeAnticipationController(c.ResolveKeyed<IList<IAnticipationController>>(InnerControllersAnticipationController), c.Resolve<IAnticipationProvider>()))
                .As<IAnticipationController>()
                .InstancePerLifetimeScope();

            // The anticipator factory gets the same non-scatter icon list as the re-spins
            // controller.
            builder.Register(c =>
                    new Slot288AnticipatorFactory(c.Resolve<TelmeRia.Shared.SlotUiControlFactory>(), c.Resolve<IReelEngine>(), c.Resolve<ISlotSceneProvider>(),
                        GetAnticipationIcons(c)))
                .As<IReelAnticipatorFactory>()
                .InstancePerLifetimeScope();

            // Free-spins controller: it watches the scatter icons from the graphics params,
            // converted to their icon indexes.
            builder.Register(c =>
                    new AnticipationController(c.Resolve<IGraphicsSlotParams>().ScatterIcons.ToConvertedList(i => i.IconIndex),
                        c.ResolveNamed<IAnticipatorCalculator>(FreeSpinsAnticipation),
                        c.Resolve<IAnticipationProvider>()))
                .Named<IAnticipationController>(InnerControllersAnticipationController)
                .InstancePerLifetimeScope();
            builder.RegisterType<OnePerReelCalculator>()
                .WithParameter(ResolvedParameter.ForNamed<AnticipationCalculatorConfig>("FreeSpinsAnticipationCalculatorConfig"))
                .Named<IAnticipatorCalculator>(FreeSpinsAnticipation)
                .InstancePerLifetimeScope();

            builder.Register(c =>
                    new AnticipationController(GetAnticipationIcons(c),
                        c.ResolveNamed<IAnticipatorCalculator>(ReSpinsAnticipation),
                        c.Resolve<IAnticipationProvider>()))
                .Named<IAnticipationController>(InnerControllersAnticipationController)
                .InstancePerLifetimeScope();
            builder.RegisterType<OnePerReelWithLinesCalculator>()
                .WithParameter(ResolvedParameter.ForNamed<AnticipationCalculatorConfig>("ReSpinsAnticipationCalculatorConfig"))
                .Named<IAnticipatorCalculator>(ReSpinsAnticipation)
                .InstancePerLifetimeScope();
        }

        /// <summary>
        /// Merges all landing icon lists, drops duplicates, then removes the scatter icons. For
        /// example, {Scatter: [1], A: [0, 1], B: [5, 0]} gives [1, 0, 5] after Distinct and [0, 5]
        /// after Except, in first-seen order.
        /// </summary>
        public static IList<int> GetAnticipationIcons(IComponentContext c)
        {
            var prizes = c.Resolve<Slot288CustomConfig>();
            var icons = prizes.LandingIcons.SelectMany(i => i.Value).Distinct()
                .Except(prizes.LandingIcons[Components.LandingAnimator.LandingIconType.Scatter]).ToList();
            return icons;
        }
    }
}
