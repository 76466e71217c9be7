/*
 * Sets up reel anticipation for this game in Autofac. It pulls in the shared AnticipationModule
 * and registers OnePerReelCalculator both as the default IAnticipatorCalculator and under the
 * ScatterCalculator name. It then builds the AnticipationController from the scatter icon indexes,
 * that named calculator and the anticipation provider, with one instance of each per lifetime
 * scope.
 */
using Autofac;
using TelmeRia.Shared.BootstrapperModules;
using TelmeRia.Shared.Slot.Anticipation;
using TelmeRia.Shared.Slot.Anticipation.Calculator;
using TelmeRia.Shared.Slot.Anticipation.ReelAnticipator;
using TelmeRia.Slot.SlotCommon;
using Slots.Common.Utils;

namespace TelmeRia.Slot.Slot.Slot292.Modules;

public class Slot292AnticipationModule : Autofac.Module
{
    private const string ScatterCalculator = "ScatterCalculator";

    protected override void Load(ContainerBuilder builder)
    {
        builder.RegisterModule<AnticipationModule>();

        builder.RegisterType<OnePerReelCalculator>()
            .As<IAnticipatorCalculator>()
            .Named<IAnticipatorCalculator>(ScatterCalculator)
            .InstancePerLifetimeScope();

        builder.RegisterType<Anticipators.Slot292AnticipatorFactory>()
            .As<IReelAnticipatorFactory>().InstancePerLifetimeScope();

        // ResolveKeyed with the string key finds the Named registration above, because Autofac
        // names are string keys. The scatter icons are converted to their IconIndex values before
        // they reach the controller.
        builder.Register(c => new AnticipationController(
                c.Resolve<IGraphicsSlotParams>().ScatterIcons.ToConvertedList(i => i.IconIndex),
                c.ResolveKeyed<IAnticipatorCalculator>(ScatterCalculator),
                c.Resolve<IAnticipationProvider>()))
            .As<IAnticipationController>()
            .InstancePerLifetimeScope();
    }
}
