/*
 * Configures slot 105 from the common state-machine set, swapping in a Texas Oil action plan
 * builder and adding a surprise-wilds animation, the V3 start animation and random slot sounds.
 */
using TelmeRia.Slot.BootstrapperModules;
using TelmeRia.Slot.Slot.Slot105;
using TelmeRia.Shared.PririTix.Components;
using TelmeRia.Slot.EnvironmentComponents;
using TelmeRia.Shared.Slot.StickyIcons;
using TelmeRia.Slot.RespinsSlot;
using TelmeRia.Slot.SlotCommon;
using TelmeRia.Slot.Footer;
using TelmeRia.Slot.Slot.Slot97;
using TelmeRia.Slot.Components.StartSlot;

namespace TelmeRia.PririTix.Components
{
    public class Slot105Builder : CommonGameStateMachineBuilderNew <Slot105BuilderModule>
    {
        public Slot105Builder(SlotBootstrapper bootstrapper) : base(bootstrapper)
        {

        }
        protected override void AddComponentsInternal()
        {
            base.AddComponentsInternal();
            // The generic action plan builder component takes TexasOilActionPlanBuilder as its
            // type argument, so that builder replaces the default one in the same list position.
            Bootstrapper.ReplaceComponent<BaseActionPlanBuilderComponent, BaseActionPlanBuilderComponent<TexasOilActionPlanBuilder>>()
                .InsertBefore<TexasOilSurpriseWildsAmimationComponent, FooterSoundComponent>()
                .AddComponent<StartSlotAnimationV3Component>()
                .AddComponent<RandomSlotSoundsComponent>()
                .RemoveComponent<CommonWildActivatorComponent>();
        }
    }
}
