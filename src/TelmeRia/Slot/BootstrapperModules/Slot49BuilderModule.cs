/*
 * Registers Slot49's components in Autofac after CommonComponentsBuilderModule. It uses ways-style
 * graphics parameters and action plan builder, a mobile footer without lines, and a multiplier
 * manager tied to this machine's id.
 */
using Autofac;
using TelmeRia.Shared.BootstrapperModules;
using TelmeRia.Shared.Managers;
using TelmeRia.Slot.Components;
using TelmeRia.Slot.Footer;
using TelmeRia.Slot.Slot.Slot49;
using TelmeRia.Slot.SlotCommon;
using Slots.Common.Utils;

namespace TelmeRia.Slot.BootstrapperModules {
    public class Slot49BuilderModule : CommonComponentsBuilderModule {
        /// <summary>
        /// Passed to MultiplierManager as its int constructor argument through TypedParameter.
        /// </summary>
        private const int _machineId = 49;
        protected override void Load(ContainerBuilder builder) {
            base.Load(builder);

            builder.RegisterType<FooterWithoutLinesNoStateMachineComponent>().As<FooterComponent>().InstancePerLifetimeScope();
            builder.Register(c => new NWaysGraphicsSlotParams {
                FooterType = SlotCommon.FooterType.Mobile,
                LineCount = 4,
                SceneVersion = ContentSystem.Scenes.SceneVersion.SmallSlot
            }).As<IGraphicsSlotParams>().InstancePerLifetimeScope();
            builder.RegisterType<MultiplierManager>().As<GameFeatureManager>().WithParameter(TypedParameter.From(_machineId)).InstancePerLifetimeScope();
            // TypedParameter.From matches by the static type of the value that 0.GetArray()
            // returns, so that value goes to the constructor parameter of that type.
            builder.RegisterType<EnvironmentComponents.NWaysActionPlanBuilderComponent>().As<EnvironmentComponents.BaseActionPlanBuilderComponent>().WithParameter(TypedParameter.From(0.GetArray())).InstancePerLifetimeScope();
            builder.RegisterType<Slot49FreeSpinWildComponent>().InstancePerLifetimeScope();
            builder.RegisterType<SlotCenteringComponentLayout>().As<SlotCenteringComponent>().InstancePerLifetimeScope();
        }
    }
}
