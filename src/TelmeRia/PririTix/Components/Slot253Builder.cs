/*
 * Sets up the slot 253 game in three fluent passes on the Bootstrapper after the base
 * registration. The first pass removes the common wild activator, FreeDoubleXpComponent and the
 * common extra-win components. The second repositions five components, each against an anchor. The
 * third adds the game's event sender, cash, sticky, jackpot, respin, free-spin, switcher, tooltip,
 * sound and transition components. Slot253Builder fixes the module to Slot253BuilderModule, while
 * Slot253Builder<T> lets derived module types reuse the same setup.
 */
using TelmeRia.Shared.Popups.MegaWin;
using TelmeRia.Shared.Slot.EnvironmentComponents;
using TelmeRia.Shared.Slot.ExtraWinsComponents;
using TelmeRia.Shared.Slot.Components.InfoTooltip;
using TelmeRia.Shared.PririTix.Components;
using TelmeRia.Shared.Slot.SlotCommon.GameStateMachine.Transitions;
using TelmeRia.Shared.Slot.SlotEventSenders;
using TelmeRia.Slot.BootstrapperModules;
using TelmeRia.Slot.Components.LandingAnimator;
using TelmeRia.Slot.EnvironmentComponents;
using TelmeRia.Slot.ExtraWinsComponents;
using TelmeRia.Slot.Slot.Slot137;
using TelmeRia.Slot.Slot.Slot218;
using TelmeRia.Slot.Slot.Slot253.FreeSpins;
using TelmeRia.Slot.Slot.Slot253.Jackpot;
using TelmeRia.Slot.Slot.Slot253.Respin;
using TelmeRia.Slot.Slot.Slot253.Sticky;
using TelmeRia.Slot.Slot.Slot253.SlotSwitcher;
using TelmeRia.Slot.SlotCommon;

namespace TelmeRia.PririTix.Components
{
    public class Slot253Builder : Slot253Builder<Slot253BuilderModule>
    {
        public Slot253Builder(SlotBootstrapper bootstrapper)
            : base(bootstrapper)
        {
        }
    }

    /// <summary>
    /// T is limited to Slot253BuilderModule or a type derived from it that has a parameterless
    /// constructor.
    /// </summary>
    public class Slot253Builder<T> : MultiEngineGameStateMachineIocBuilder<T>
        where T : Slot253BuilderModule, new()
    {
        public Slot253Builder(SlotBootstrapper bootstrapper)
            : base(bootstrapper)
        {
        }

        protected override void AddComponentsInternal()
        {
            base.AddComponentsInternal();

            // Runs before the repositioning pass, so ExtraWinComponent is placed only after
            // RemoveCommonExtraWinComponents has run.
            Bootstrapper
                .RemoveComponent<CommonWildActivatorComponent>()
                .RemoveComponent<FreeDoubleXpComponent>()
                .RemoveCommonExtraWinComponents();

            // Order in this chain matters: LandedIconComponent is placed before it serves as the
            // anchor for CompositeLandingAnimatorComponent, which in turn anchors
            // ExtraWinComponent.
            Bootstrapper
                .InsertAfter<LandedIconComponent, ScaleComponent>()
                .InsertAfter<StartSlotPopupComponent, PopupEventSenderComponent>()
                .InsertAfter<CompositeLandingAnimatorComponent, LandedIconComponent>()
                .InsertAfter<Slot218MultiEngineDefaultReelEngineComponent, ReelEngineComponentBase>()
                .InsertAfter<ExtraWinComponent, CompositeLandingAnimatorComponent>();

            // This pass adds FreeDoubleXpStmComponent, while the first pass removed
            // FreeDoubleXpComponent.
            Bootstrapper
                .AddComponent<Slot253EventSender>()
                .AddComponent<Slot137SoundComponent>()
                .AddComponent<Slot253CashIconsComponent>()
                .AddComponent<Slot253BackgroundSwitcher>()
                .AddComponent<Slot253JackpotDataProvider>()
                .AddComponent<Slot253CoinsValuesProvider>()
                .AddComponent<Slot253StickyIconsComponent>()
                .AddComponent<Slot253RespinPanelComponent>()
                .AddComponent<Slot253SlotSwitcherComponent>()
                .AddComponent<Slot253FreeSpinsPanelComponent>()
                .AddComponent<RandomSlotSoundsComponent>()
                .AddComponent<FreeDoubleXpStmComponent>()
                .AddComponent<Slot253JackpotComponent>()
                .AddComponent<InfoTooltipComponent>()
                .AddComponent<TransitionComponent>();
        }
    }
}
