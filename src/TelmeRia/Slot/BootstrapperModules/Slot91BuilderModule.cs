/*
 * Configures the Autofac container for slot 91 on top of the common game state machine module.
 * Every registration here is one instance per lifetime scope. Several bind a slot-specific class
 * to a shared base type or interface, so the common code receives the slot 91 version.
 */
using Autofac;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Shared.BootstrapperModules;
using TelmeRia.Shared.Managers;
using TelmeRia.Shared.Slot.EnvironmentComponents;
using TelmeRia.Shared.Slot.SlotEventSenders;
using TelmeRia.Slot.Components;
using TelmeRia.Slot.Components.StartSlot;
using TelmeRia.Slot.EnvironmentComponents;
using TelmeRia.Slot.ExtraWinsComponents;
using TelmeRia.Slot.Footer;
using TelmeRia.Slot.LongIcons;
using TelmeRia.Slot.ReferenceAnticipators;
using TelmeRia.Slot.Slot.Slot91;
using TelmeRia.Slot.SlotCommon;
using Monosyne;
using System.Collections.Generic;
using System.Linq;
using ReelEngineComponentBase = TelmeRia.Shared.Slot.EnvironmentComponents.ReelEngineComponentBase;
using IconDescr = ReelsEngine.IconDescr;

namespace TelmeRia.Slot.BootstrapperModules
{
    public class Slot91BuilderModule : CommonGameStateMachineBuilderModule
    {
        protected override void Load(ContainerBuilder builder)
        {
            // Runs first, so for any service the base also registers, the registrations below come
            // later and are the ones Autofac resolves by default.
            base.Load(builder);
            // One registration with two services, so within a scope FooterComponent and
            // Slot91FooterComponent resolve to the same object.
            builder.RegisterType<Slot91FooterComponent>().As<FooterComponent>().AsSelf().InstancePerLifetimeScope();
            builder.Register(x =>
            {
                // The footer is hidden in the mini game, icons 2 and 17 to 20 are listed as wilds,
                // and the scene version is V3.
                return new DefaultGraphicsSlotParams
                {
                    ShowFooterInMiniGame = false,
                    WildIcons = new List<IconDescr>
                    {
                        new IconDescr(2, 1),
                        new IconDescr(17, 1),
                        new IconDescr(18, 1),
                        new IconDescr(19, 1),
                        new IconDescr(20, 1)
                    },
                    SceneVersion = ContentSystem.Scenes.SceneVersion.V3
                };
            }).As<IGraphicsSlotParams>().InstancePerLifetimeScope();
            builder.RegisterType<Game91NetAPIProviderFactory>().As<IProviderFactory>().InstancePerLifetimeScope();
            builder.RegisterType<Slot91AutoSpinGameLogicComponentListener>()
                .As<SpinGameLogicComponentListener>()
                .InstancePerLifetimeScope();
            builder.Register(x => new StartSlotAnimationV3Component("sound")).AsSelf().InstancePerLifetimeScope();
            builder.RegisterType<Slot91StartBonusComponent>().As<StartBonusComponent>().InstancePerLifetimeScope();
            // Registered under its own type only; icon 2 goes in the first list and null in the
            // second.
            builder.Register(x =>
            {
                return new DefaultIconsDrawOrderComponent(new List<int>() { 2 },null);
            }).InstancePerLifetimeScope();
            builder.RegisterType<SlotCenteringComponentLayout>().As<SlotCenteringComponent>().InstancePerLifetimeScope();
            builder.RegisterType<Slot91ExtraWildComponent>().InstancePerLifetimeScope();
            builder.RegisterType<Slot91ActionPlanBuilderComponent>().InstancePerLifetimeScope();
        }
    }
}
