/*
 * Configures slot 106 from the common state-machine set. It drops the common wild activator, moves
 * the footer, and inserts respins animation, character provider, draw order and a start popup next
 * to existing components. It then appends scatter, sticky icon, rhombus touch, background sound,
 * random sound and total win components.
 */
using TelmeRia.Slot.BootstrapperModules;
using TelmeRia.Slot.Slot.Slot104;
using TelmeRia.Shared.PririTix.Components;
using TelmeRia.Slot.Slot.Slot106;
using TelmeRia.Slot.Components;
using TelmeRia.Shared.Slot.ScatterGame;
using TelmeRia.Shared.Slot.StickyIcons;
using TelmeRia.Slot.EnvironmentComponents;
using TelmeRia.Slot.Slot.Slot106.ReSpin;
using TelmeRia.Slot.Footer;
using TelmeRia.Slot.RespinsSlot;
using TelmeRia.Slot.SlotCommon;
using TelmeRia.Shared.Slot.Components.DrawOrder;

namespace TelmeRia.PririTix.Components
{
    public class Slot106Builder : CommonGameStateMachineBuilderNew<Slot106BuilderModule>
    {
        public Slot106Builder(SlotBootstrapper bootstrapper) : base(bootstrapper)
        {

        }
        protected override void AddComponentsInternal()
        {
            base.AddComponentsInternal();
            
            // A separate statement that finishes before the chained moves and insertions below
            // run.
            Bootstrapper.RemoveComponent<CommonWildActivatorComponent>();
            Bootstrapper
                .MoveBefore<FooterComponent, FooterSoundComponent>()
                .InsertAfter<UpperOrderedIconsDrawOrderComponent, BaseGameLogicComponent>()
                .InsertAfter<Slot106RespinsAnimationComponent, BaseGameLogicComponent>()
                .InsertAfter<Slot106CharacterProviderComponent, DefaultIconModelComponent>()
                .InsertBefore<StartSlotPopupComponent, StartBonusComponent>()
                .AddComponent<FreeSpinsOrMinigameScatterComponent>()
                .AddComponent<StickyIconComponent>()
                .AddComponent<RhombusSlotTouchHookComponent>()
                .AddComponent<RespinsFreeSpinsBgSoundComponent>()
                .AddComponent<RandomSlotSoundsComponent>()
                .AddComponent<TotalWinAnimationComponent>()
                
                
                ;
        }
        
    }
}
