/*
 * Registers one slot game's settings on top of the common game-state-machine module: default
 * graphics parameters with two wild icon descriptors and version-2 scenes, plus the layout-based
 * centering component.
 */
using Autofac;
using TelmeRia.Shared.BootstrapperModules;
using TelmeRia.Slot.Components;
using TelmeRia.Slot.SlotCommon;
using ContentSystem.Scenes;
using ReelsEngine;
using System.Collections.Generic;

namespace TelmeRia.Slot.BootstrapperModules
{
    public class Slot59BuilderModule : CommonGameStateMachineBuilderModule
    {
        protected override void Load(ContainerBuilder builder)
        {
            base.Load(builder);
            // Properties not set in this initializer keep their DefaultGraphicsSlotParams
            // defaults.
            builder.Register(c => new DefaultGraphicsSlotParams
            {
                WildIcons = new List<IconDescr> { new IconDescr(2), new IconDescr(12) },
                SceneVersion = SceneVersion.V2
            }).As<IGraphicsSlotParams>().InstancePerLifetimeScope();
            builder.RegisterType<SlotCenteringComponentLayout>().As<SlotCenteringComponent>().InstancePerLifetimeScope();
        }
    }
}
